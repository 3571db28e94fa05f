/*
 * Runs one monster's turns in a turn-based battle. Each Atk call rolls a strength figure, picks
 * the next move from a fixed rotation and starts it as a coroutine. The coroutine plays animation,
 * effects and sounds on timers, damages the player component and writes a log line. It then ends
 * the turn through Over_T and Over_Trun. isReset must run before Atk, because it fills the
 * monster, battle and sound references that every move uses. InterimStr is set in Atk and read by
 * the move it starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class _112_Yukihime : MonoBehaviour {

	Monster Me;
	_07_BattelControl BattelControl;
	isPlayer_All You;
	_04_MusicControl MusicControl;

	public GameObject Go, SnowBeast1, SnowBeast2, Wind, Heart, m_Water;


	float InterimStr;
	int SkillOrder;
	/// <summary>
	/// This is the move rotation. 0 is the normal attack, and 1 to 4 select the skills in Atk's
	/// switch. The ten entries repeat in order.
	/// </summary>
	int[] SkillTable = { 0, 1, 0, 2, 1, 0, 3, 0, 4, 0 };

	public void isReset () {
		Me = gameObject.GetComponent<Monster>();
		BattelControl = Me.BattelControl;
		MusicControl = Me.GameControl.MusicControl;
	}

	public void Atk () {
		You = BattelControl.m_Player;
		// A pending Fight flag is spent here on one strong roll. With Str 20 the figure falls
		// between 30 and 62 instead of 18 and 24.
		if(Me.Fight){
			InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
			Me.Fight = false;
			}
		else{ InterimStr = Me.Str * Random.Range(0.9f, 1.2f); }

		switch (SkillTable[SkillOrder])
        {
            case 0: StartCoroutine(Normal_Atk()); break;
            case 1: StartCoroutine(Skill_SnowBeast()); break;
            case 2: StartCoroutine(Skill_Wind()); break;
            case 3: StartCoroutine(Skill_Allure()); break;
            case 4: StartCoroutine(Skill_Water()); break;
        }
		// The index advances after the move starts and wraps to 0 after the last entry.
		SkillOrder++;
		if(SkillOrder >= SkillTable.Length){ SkillOrder = 0; }

		// This looks one step ahead: the button is enabled only when the next move in the rotation
		// is a skill rather than the normal attack.
		BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
	}

	#region Skill
	IEnumerator Normal_Atk () {
		Me.Anim.Play("Skill2" , 0 , 0);
		// HP is captured before any hit, so the logged figure is the total drop over the whole
		// move.
		int Your_Hp = You.HP;

		// Random.Range(0, 100) yields 0 to 99, so a Cri_P of 10 gives an 11 in 100 chance of a
		// critical hit.
		bool C = Random.Range(0, 100) <= Me.Cri_P;
		yield return new WaitForSeconds(0.35f);
		MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");
		You.Damage(null, InterimStr, C);

		yield return new WaitForSeconds(2f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		
		Me.Over_T();
		Over_Trun(1f);
	}

	IEnumerator Skill_SnowBeast () {
		Me.Anim.Play("Atk" , 0 , 0);
		int Your_Hp = You.HP;

		BattelControl.Map_B(true);
		Go.gameObject.SetActive(false);
		SnowBeast1.gameObject.SetActive(false);
		SnowBeast2.gameObject.SetActive(false);

		yield return new WaitForSeconds(0.1f);
		SnowBeast1.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.3f);
		MusicControl.SEPlay("Yukihime/YH_HA");
		Go.gameObject.SetActive(true);
		MusicControl.SEPlay("Yukihime/MM");

		yield return new WaitForSeconds(0.3f);
		SnowBeast2.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.3f);
		// Five hits at 80% of the rolled strength land 0.3 s apart, each with its own critical
		// roll.
		for(int x = 0 ; x < 5 ; x++){
			bool C = Random.Range(0, 100) <= Me.Cri_P;
			You.Damage(null, InterimStr * 0.8f, C);
			MusicControl.SEPlay("Yukihime/MMHIT");
			
			yield return new WaitForSeconds(0.3f);
		}
		
		yield return new WaitForSeconds(2f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>雪獸後援會</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		
		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(1f);
	}

	IEnumerator Skill_Wind () {
		Me.Anim.Play("Skill" , 0 , 0);
		int Your_Hp = You.HP;

		BattelControl.Map_B(true);
		Go.gameObject.SetActive(false);
		Wind.gameObject.SetActive(false);

		Wind.gameObject.SetActive(true);
		MusicControl.SEPlay("Magician/02wind02");
		yield return new WaitForSeconds(1.2f);

		// The player's gauge is halved. The bar runs from -140 at a gauge of 0 to 140 at 500, so a
		// gauge of 400 becomes 200 and the bar slides to -28.
		BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;
		float M_x = (-140) + ((BattelControl.Player_Turn)/500) * 280;
		LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.8f);
		LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1.3f, 0.6f);

		MusicControl.SEPlay("Magician/IceBreak");
		// This first hit carries the label and cannot be critical. The loop adds three more, for
		// four hits at 60% strength.
		You.Damage("緩速", InterimStr*0.6f, false);
		for(int x = 1 ; x < 4 ; x++){
			bool C = Random.Range(0, 100) <= Me.Cri_P;
			yield return new WaitForSeconds(0.2f);
			MusicControl.SEPlay("Magician/IceBreak");
			You.Damage(null, InterimStr*0.6f, C);
		}
		yield return new WaitForSeconds(0.2f);
		LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.5f);
		You.Freeze = true;
		You.BuffRe();

		yield return new WaitForSeconds(2f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>冰暴術</color>，造成<color=#FF0000FF>擊退</color>、<color=#FF0000FF>緩速</color>與<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(0.8f);
	}

	IEnumerator Skill_Water () {
		Me.Anim.Play("Skill" , 0 , 0);
		int Your_Hp = You.HP;

		BattelControl.Map_B(true);
		Go.gameObject.SetActive(false);
		m_Water.gameObject.SetActive(false);
		// Both the gauge loss and the per-hit factor come from the player's own Speed. Speed 40
		// gives three hits at 0.8 of the rolled strength and takes 40 off the gauge, floored at 0.
		int YouSpeed = BattelControl.m_Player.isFight_Hero.Speed;
		float SpeedAtk = YouSpeed/50f;

		yield return new WaitForSeconds(0.3f);
		m_Water.gameObject.SetActive(true);
		MusicControl.SEPlay("Yukihime/Yuki_Water");
		yield return new WaitForSeconds(0.7f);

		BattelControl.Player_Turn = Mathf.Max(0, BattelControl.Player_Turn - YouSpeed);
		float M_x = (-140) + ((BattelControl.Player_Turn)/500) * 280;
		LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.7f);
		LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1f, 0.6f);

		for(int x = 0 ; x < 3 ; x++){
			bool C = Random.Range(0, 100) <= Me.Cri_P;
			You.Damage(null, InterimStr * SpeedAtk, C);			
			yield return new WaitForSeconds(0.25f);
		}
		LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.5f);

		yield return new WaitForSeconds(1.2f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>小心地滑</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(0.8f);
	}

	IEnumerator Skill_Allure () {
		Me.Anim.Play("Skill3" , 0 , 0f);
		int Your_Hp = You.HP;

		BattelControl.Map_B(true);
		Heart.gameObject.SetActive(false);
		bool C = Random.Range(0, 100) <= Me.Cri_P;

		yield return new WaitForSeconds(0.4f);
		Heart.gameObject.SetActive(true);
		MusicControl.SEPlay("Yukihime/123");

		yield return new WaitForSeconds(0.83f);
		// Damage lands before the player's flags are reset, and BuffRe is called only once, after
		// all of them have changed.
		You.Damage("清除", InterimStr*1.2f, C);
		You.Fight = false;
		You.Dragon_Fire = 0;
		You.Afterimage = 0;
		You.GodShield = 0;
		You.Freeze = true;
		You.BuffRe();
		MusicControl.SEPlay("Yukihime/Cin");
		MusicControl.SEPlay("Archer/ef_entry");

		yield return new WaitForSeconds(1f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>雪女魅惑</color>，清除你的所有增益狀態並造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(1.2f);
	}
	#endregion

	/// <summary>
	/// Speed becomes Agi times the factor, rounded up: Agi 25 gives 20 at 0.8 and 30 at 1.2. The
	/// monster's gauge restarts at 0, and a pending stun is cleared together with its marker.
	/// </summary>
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
