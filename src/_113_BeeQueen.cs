/*
 * Runs another monster's turns on the same pattern. Atk rolls strength, spending any pending Fight
 * flag, picks a move from a ten-entry rotation and starts its coroutine, and each coroutine ends
 * with Over_T and then Over_Trun. isReset must run first to fill the shared references. Two
 * attacks scale with the player's turn gauge at the moment they start. One move buffs the monster
 * itself and another heals it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class _113_BeeQueen : MonoBehaviour {

	Monster Me;
	_07_BattelControl BattelControl;
	isPlayer_All You;
	_04_MusicControl MusicControl;

	public GameObject Skill_Speed, Skill_Army, Skill_Solemn, Skill_Cure;


	float InterimStr;
	int SkillOrder;
	/// <summary>
	/// Entries 0 to 4 select, in order, the normal attack, Skill_ArmyS, Skill_Dance, Skill_Solemn2
	/// and Skill_Cure2.
	/// </summary>
	int[] SkillTable = { 0, 1, 2, 0, 1, 0, 3, 0, 1, 4 };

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
            case 1: StartCoroutine(Skill_ArmyS()); break;
            case 2: StartCoroutine(Skill_Dance()); break;
            case 3: StartCoroutine(Skill_Solemn2()); break;
            case 4: StartCoroutine(Skill_Cure2()); break;
        }
		SkillOrder++;
		if(SkillOrder >= SkillTable.Length){ SkillOrder = 0; }

		BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
	}

	#region Skill
	IEnumerator Normal_Atk () {
		Me.Anim.Play("Atk" , 0 , 0);
		int Your_Hp = You.HP;

		bool C = Random.Range(0, 100) <= Me.Cri_P;
		yield return new WaitForSeconds(0.33f);
		You.Damage(null, InterimStr, C);
		MusicControl.SEPlay("BEE_hit");

		yield return new WaitForSeconds(1f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		
		Me.Over_T();
		Over_Trun(1f);
	}

	IEnumerator Skill_ArmyS () {
		int Your_Hp = You.HP;
		Me.Anim.Play("Skill1" , 0 , 0);

		BattelControl.Map_B(true);
		// D grows with the player's gauge. At 500 it is 0.5, so each of the six hits deals the
		// full rolled strength; at a gauge of 0 each hit deals half.
		float D = BattelControl.Player_Turn / 1000;
		Skill_Army.gameObject.SetActive(false);

		MusicControl.SEPlay("BeeQueen/BQ_HA");
		yield return new WaitForSeconds(0.3f);
		Skill_Army.gameObject.SetActive(true);
		MusicControl.SEPlay("BeeQueen/Army");
		yield return new WaitForSeconds(0.7f);

		for(int x = 0 ; x < 6 ; x++){
			bool C = Random.Range(0, 100) <= Me.Cri_P;
			MusicControl.SEPlay("BEE_hit");
			You.Damage(null, InterimStr * (D + 0.5f), C);
			yield return new WaitForSeconds(0.42f);
		}

		yield return new WaitForSeconds(1.3f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(0.9f);
	}

	IEnumerator Skill_Dance () {
		Me.Anim.Play("Dance" , 0 , 0);
		Skill_Speed.gameObject.SetActive(false);
		BattelControl.Map_B(true);
		MusicControl.SEPlay("BeeQueen/BQ_BeeFly");

		yield return new WaitForSeconds(1f);
		// Setting Fight here makes the monster's next Atk use the high strength roll, which then
		// clears the flag.
		Me.Afterimage = 2;
		Me.Fight = true;
		Me.BuffRe();
		MusicControl.SEPlay("Archer/ef_entry");
		yield return new WaitForSeconds(0.4f);
		Skill_Speed.gameObject.SetActive(true);

		yield return new WaitForSeconds(1.8f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}施展<color=#A43BF2FF>飛舞</color>，獲得<color=#FF0000FF>鬥志</color>與<color=#FF0000FF>加速</color>2回合!");
		
		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(1.2f);
	}

	IEnumerator Skill_Solemn2 () {
		int Your_Hp = You.HP;
		Me.Anim.Play("Skill2" , 0 , 0);

		BattelControl.Map_B(true);
		float D = BattelControl.Player_Turn / 250;
		// The roll is offset by 40, and the gauge raises the threshold. With Cri_P 10 and a gauge
		// of 250, D is 1 and rolls up to 51 succeed, a 52 in 100 chance. On success the hit is
		// forced critical and Silence is set to 2 turns.
		bool C = Random.Range(0, 100) - 40 <= Me.Cri_P + D;
		Skill_Solemn.gameObject.SetActive(false);
		Skill_Solemn.gameObject.SetActive(true);
		MusicControl.SEPlay("BeeQueen/BQ_Solemn");

		yield return new WaitForSeconds(2.3f);
		MusicControl.SEPlay("BeeQueen/BQ_HA");
		yield return new WaitForSeconds(0.2f);
		if(C){
			// Both branches use the same 2.8 + D multiplier and differ only in the critical flag,
			// the silence and the log text.
			You.Damage("沉默", InterimStr*(2.8f+D), true);
			You.Silence = 2;
			You.BuffRe();
			BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		}
		else{
			You.Damage(null, InterimStr*(2.8f+D), false);
			BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>{Your_Hp - You.HP}</color>傷害!");
		}
		MusicControl.SEPlay("BeeQueen/BQ_Solemn2");

		yield return new WaitForSeconds(1.8f);
		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(0.9f);
	}

	IEnumerator Skill_Cure2 () {
		Me.Anim.Play("Cure" , 0 , 0);

		BattelControl.Map_B(true);
		Skill_Cure.gameObject.SetActive(false);
		Skill_Cure.gameObject.SetActive(true);
		MusicControl.SEPlay("BeeQueen/BQ_C");
		yield return new WaitForSeconds(0.8f);
		for(int x = 0 ; x < 5 ; x++){
			MusicControl.SEPlay("BeeQueen/BQ_C2");
			// Negative damage heals. The loop heals five times and one more heal follows it, so
			// six heals in total, and the log figure counts all six.
			Me.Damage(null, -Me.Poison_Damege, false);
			yield return new WaitForSeconds(0.9f);
		}
		Me.Damage(null, -Me.Poison_Damege, false);
		// The logged amount is worked out from the per-tick value, not read from HP: six ticks
		// rounded up, so 12 per tick logs 72.
		int Cure = Mathf.CeilToInt(Me.Poison_Damege*6f);

		yield return new WaitForSeconds(1.3f);
		BattelControl.m_BattelNote.SaveDiary($"{Me.Name_Monster}施展<color=#A43BF2FF>蜂王蜜</color>，恢復<color=#FF0000FF>{Cure}</color>生命!");

		BattelControl.Map_B(false);
		Me.Over_T();
		Over_Trun(0.8f);
	}
	#endregion

	/// <summary>
	/// Ends the turn the same way as the other monsters: Speed becomes Agi times the factor,
	/// rounded up, the monster's gauge returns to 0 and any stun is cleared.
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
