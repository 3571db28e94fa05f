/*
 * Runs this monster's turns. Atk rolls strength, spending any pending Fight flag, and steps
 * through a ten-entry rotation of a normal shot and two skills, each started as a coroutine.
 * isReset must run before Atk. Every move records the player's HP, damages the player, logs the
 * drop and ends through Over_T and then Over_Trun.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class _114_CatMarksman : MonoBehaviour {

	Monster Me;
	_07_BattelControl BattelControl;
	isPlayer_All You;
	_04_MusicControl MusicControl;

	public GameObject m_Repel;


	float InterimStr;
	int SkillOrder;
	/// <summary>
	/// Only 0, 1 and 2 appear here, matching the three cases in Atk's switch.
	/// </summary>
	int[] SkillTable = { 0, 1, 0, 2, 0, 0, 1, 0, 2, 0 };

	public void isReset () {
		Me = gameObject.GetComponent<Monster>();
		BattelControl = Me.BattelControl;
		MusicControl = Me.GameControl.MusicControl;
	}

	public void Atk () {
		You = BattelControl.m_Player;
		if(Me.Fight){
			InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
			Me.Fight = false;
			}
		else{ InterimStr = Me.Str * Random.Range(0.9f, 1.2f); }

		switch (SkillTable[SkillOrder])
        {
            case 0: StartCoroutine(Normal_Atk()); break;
            case 1: StartCoroutine(Skill_Repel()); break;
            case 2: StartCoroutine(Skill_Rain()); break;
        }
		SkillOrder++;
		if(SkillOrder >= SkillTable.Length){ SkillOrder = 0; }

		BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
	}

	#region Skill
	IEnumerator Normal_Atk () {
		int Your_Hp = You.HP;
		Me.Anim.Play("ATK" , 0 , 0);

		yield return new WaitForSeconds(0.66f);
		MusicControl.SEPlay("CatArcher/arrow");
		You.Damage(null, InterimStr, Random.Range(0, 100) <= Me.Cri_P);

		yield return new WaitForSeconds(1.5f);
		
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		Me.Over_T();
		Over_Trun(1f);
	}

	IEnumerator Skill_Repel () {
		BattelControl.Map_B(true);
		m_Repel.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.2f);
		// Strength scales with the player's gauge once it passes 100. A gauge of 300 gives 3×, and
		// the hit then applies a further 1.8×; below 100 the factor stays at 1.
		float Atk = InterimStr*Mathf.Max(1, BattelControl.Player_Turn*0.01f);
		int Your_Hp = You.HP;
		Me.Anim.Play("ATK" , 0 , 0);
		m_Repel.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.66f);
		MusicControl.SEPlay("CatArcher/arrow");
		You.Damage("擊退", Atk*1.8f, Random.Range(0, 100) <= Me.Cri_P);
		MusicControl.SEPlay("CatArcher/Cat_Repel");
		// The gauge is emptied and the bar snaps to -140, its position for a gauge of 0.
		BattelControl.Player_Turn = 0;
		LeanTween.moveLocalX(BattelControl.SpeedBar_Player, -140, 0.1f);
		LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1.5f, 0.1f);

		yield return new WaitForSeconds(0.3f);
		LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.2f);
		yield return new WaitForSeconds(1f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>逐退</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(1.1f);
	}

	IEnumerator Skill_Rain () {
		BattelControl.Map_B(true);

		float new_A = InterimStr * 0.6f;
		int Your_Hp = You.HP;
		Me.Anim.Play("Rain" , 0 , 0);

		yield return new WaitForSeconds(0.33f);
		// Four volleys of two hits at 60% strength. One critical roll per volley, offset by 40, is
		// shared by both hits, so with Cri_P 10 any roll up to 50 succeeds.
		for(int R = 0 ; R < 4 ; R++){			
			bool CC = Random.Range(0, 100) - 40 <= Me.Cri_P;
			MusicControl.SEPlay("CatArcher/arrow");
			for(int R2 = 0 ; R2 < 2 ; R2++){
				You.Damage(null, new_A, CC);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.13f);
		}
		You.LowDef = true;
		You.BuffRe();

		yield return new WaitForSeconds(1.8f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>機關連矢</color>，造成<color=#FF0000FF>破盾</color>與<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(0.9f);
	}

	#endregion

	public void Over_Trun (float x) {
		Me.Speed = Mathf.CeilToInt(Me.Agi*x);
		BattelControl.Monster_Turn = 0;
		BattelControl.Full_Goal = false;

		if (BattelControl.isMonster_Stun) {
			BattelControl.isMonster_Stun = false;
			BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
		}
    }
}
