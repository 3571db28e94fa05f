/*
 * Runs this monster's turns with the same Atk, rotation and Over_Trun pattern as the others, here
 * over a nine-entry table. isReset must run before Atk. One skill strikes four times and silences
 * the player. The other buffs the monster, including a lasting rise in its critical chance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class _115_Major : MonoBehaviour {

	Monster Me;
	_07_BattelControl BattelControl;
	isPlayer_All You;
	_04_MusicControl MusicControl;

	public GameObject m_Lightning, m_Paralysis, m_Morale;


	float InterimStr;
	int SkillOrder;
	/// <summary>
	/// The nine entries make the cycle one shorter than the ten-entry tables. 1 is the lightning
	/// strike and 2 the morale buff.
	/// </summary>
	int[] SkillTable = { 0, 1, 0, 0, 2, 1, 0, 2, 0 };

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
            case 1: StartCoroutine(Skill_Lightning()); break;
            case 2: StartCoroutine(Skill_Morale()); break;
        }
		SkillOrder++;
		if(SkillOrder >= SkillTable.Length){ SkillOrder = 0; }

		BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
	}

	#region Skill
	IEnumerator Normal_Atk () {
		Me.Anim.Play("Atk" , 0 , 0);

		int Your_Hp = You.HP;
		yield return new WaitForSeconds(0.66f);
		MusicControl.SEPlay("Warrior/WATK");
		You.Damage(null, InterimStr, Random.Range(0, 100) <= Me.Cri_P);

		yield return new WaitForSeconds(1.5f);
		
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		Me.Over_T();
		Over_Trun(1f);
	}

	IEnumerator Skill_Lightning () {
		BattelControl.Map_B(true);

		// Integer Random.Range excludes its upper bound, so silence lasts 2 or 3 turns. It is
		// rolled before the hits and reused in the log.
		int isSilence = Random.Range(2, 4);
		int Your_Hp = You.HP;
		m_Lightning.gameObject.SetActive(false);
		m_Paralysis.gameObject.SetActive(false);
		m_Lightning.gameObject.SetActive(true);
		MusicControl.SEPlay("SkullSoldier/Sk_1");

		yield return new WaitForSeconds(0.4f);
		Me.Anim.Play("Atk" , 0 , 0);

		yield return new WaitForSeconds(0.66f);
		m_Paralysis.gameObject.SetActive(true);
		MusicControl.SEPlay("Warrior/WATK");
		MusicControl.SEPlay("SkullSoldier/Sk_2");
		// Four hits at the full rolled strength, each with its own critical roll.
		for(int x = 0 ; x < 4 ; x++){ 
			You.Damage(null, InterimStr, Random.Range(0, 100) <= Me.Cri_P);
			yield return new WaitForSeconds(0.15f);
		}
		You.Silence = isSilence;
		You.BuffRe();

		yield return new WaitForSeconds(2f);
		
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>恐懼閃電</color>，造成<color=#FF0000FF>沉默</color>{isSilence}回合與<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(1f);
	}

	IEnumerator Skill_Morale () {
		BattelControl.Map_B(true);
		m_Morale.gameObject.SetActive(false);
		Me.Anim.Play("Morale" , 0 , 0);

		yield return new WaitForSeconds(0.33f);
		m_Morale.gameObject.SetActive(true);
		MusicControl.SEPlay("SkullSoldier/Sk_3");

		Me.Fight = true;
		Me.Afterimage = 1;
		// This class raises Cri_P and never lowers it, so repeated casts stack: two casts add 8.
		Me.Cri_P += 4;
		Me.BuffRe();
		yield return new WaitForSeconds(2f);
		
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}施展<color=#A43BF2FF>士氣提升</color>，獲得<color=#FF0000FF>鬥志</color>、<color=#FF0000FF>加速</color>1回合，暴擊率永久加4!");

		BattelControl.Map_B(false);
		Me.Over_T();
		// The 1.5 factor is the largest any move here passes, so Agi 20 becomes a Speed of 30.
		Over_Trun(1.5f);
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
