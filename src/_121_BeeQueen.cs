/*
 * Runs the bee queen's turns the same way. Atk rolls InterimStr, starts the coroutine named by the
 * looping SkillTable entry and updates the next-attack button. Each coroutine times effects and
 * sounds, applies damage, a buff or healing, writes a diary line, and ends with Me.Over_T then
 * Over_Trun. Two skills scale with BattelControl.Player_Turn, so they hit harder the larger that
 * value is. Skill_Dance sets Me.Fight, so the following Atk uses the larger opening multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class _121_BeeQueen : MonoBehaviour 
{
	private Monster Me;
	private _07_BattelControl BattelControl;
	private isPlayer_All You;
	/// <summary>
	/// Ten entries that wrap: 0 normal attack, 1 army, 2 dance, 3 solemn strike, 4 cure.
	/// </summary>
	private int[] SkillTable = new int[]{0,1,2,0,1,0,3,0,1,4};
	private int SkillOrder = 0;
	private _04_MusicControl MusicControl;
	private float InterimStr;
    public GameObject Skill_Speed;
    public GameObject Skill_Army;
    public GameObject Skill_Solemn;
    public GameObject Skill_Cure;

	public void isReset ()
	{
		Me = gameObject.GetComponent<Monster> ();
		BattelControl = Me.BattelControl;
		MusicControl = Me.GameControl.MusicControl;
	}

	public void Atk ()
	{
		You = BattelControl.m_Player;

		//開場擴張打擊區
		if (Me.Fight) {
			// A Fight flag set by Skill_Dance is used and cleared here, on the next turn.
			InterimStr = Me.Str * Random.Range (1.5f, 3.1f);
			Me.Fight = false;
		} else {
			InterimStr = Me.Str * Random.Range (0.9f, 1.2f);
		}

		switch (SkillTable[SkillOrder])
		{
		    case 0: StartCoroutine(Normal_Atk()); 
			    break;

		    case 1: StartCoroutine(Skill_ArmyS()); 
			    break;

		    case 2: StartCoroutine(Skill_Dance()); 
			    break;

		    case 3: StartCoroutine(Skill_Solemn2()); 
			    break;

		    case 4: StartCoroutine(Skill_Cure2()); 
			    break;

		    default: 
			    break;
		}

		SkillOrder++;

		if (SkillOrder >= SkillTable.Length) {
			SkillOrder = 0;
		}

		//如果下次會使用技能，就讓玩家可以選技能
		BattelControl.m_NextAttack.interactable = SkillTable [SkillOrder] != 0;
	}

	IEnumerator Normal_Atk ()
	{
		Me.Anim.Play ("Atk", 0, 0);
		int Your_Hp = You.HP;
		bool C = Random.Range (0, 100) <= Me.Cri_P;

		yield return new WaitForSeconds (0.33f);
		You.Damage (null, InterimStr, C);
		MusicControl.SEPlay ("BEE_hit");
		yield return new WaitForSeconds (1f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

		Me.Over_T ();
		Over_Trun (1f);
	}

	IEnumerator Skill_ArmyS ()
	{
		int Your_Hp = You.HP;
		Me.Anim.Play ("Skill1", 0, 0);
		BattelControl.Map_B (true);
		// The bonus comes from the player's turn value: Player_Turn 450 gives D = 0.5, so each of
		// the six hits deals InterimStr times 1.1.
		float D = BattelControl.Player_Turn / 900f;
		Skill_Army.gameObject.SetActive (false);		
		MusicControl.SEPlay ("BeeQueen/BQ_HA");

		yield return new WaitForSeconds (0.3f);
		Skill_Army.gameObject.SetActive (true);
		MusicControl.SEPlay ("BeeQueen/Army");
		yield return new WaitForSeconds (0.7f);

		for (int x=0; x<6; x++) 
		{
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			MusicControl.SEPlay ("BEE_hit");
			You.Damage (null, InterimStr * (D+0.6f), C);
			yield return new WaitForSeconds (0.42f);
		}

		yield return new WaitForSeconds (1.3f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (0.9f);
	}

	IEnumerator Skill_Dance ()
	{
		Me.Anim.Play ("Dance", 0, 0);
		Skill_Speed.gameObject.SetActive (false);
		BattelControl.Map_B (true);
		MusicControl.SEPlay ("BeeQueen/BQ_BeeFly");

		yield return new WaitForSeconds (1f);
		// Sets two turns of Afterimage and the Fight flag. The next Atk consumes Fight and rolls
		// 1.5 to 3.1 times Str.
		Me.Afterimage = 2;
		Me.Fight = true;
		Me.BuffRe ();
		MusicControl.SEPlay ("Archer/ef_entry");

		yield return new WaitForSeconds (0.4f);
		Skill_Speed.gameObject.SetActive (true);

		yield return new WaitForSeconds (1.8f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "施展<color=#A43BF2FF>飛舞</color>，獲得<color=#FF0000FF>鬥志</color>與<color=#FF0000FF>加速</color>2回合!");
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (1.2f);
	}

	IEnumerator Skill_Solemn2 ()
	{
		int Your_Hp = You.HP;
		Me.Anim.Play ("Skill2", 0, 0);
		BattelControl.Map_B (true);
		// D raises both damage and crit chance. Player_Turn 250 gives D = 1; with Cri_P 10, the 40
		// shift passes rolls up to 51, so 52 of 100.
		float D = BattelControl.Player_Turn / 250f;
		bool C = Random.Range (0, 100) - 40 <= Me.Cri_P + D;
		Skill_Solemn.gameObject.SetActive (false);		
		Skill_Solemn.gameObject.SetActive (true);
		MusicControl.SEPlay ("BeeQueen/BQ_Solemn");

		yield return new WaitForSeconds (2.3f);
		MusicControl.SEPlay ("BeeQueen/BQ_HA");
		yield return new WaitForSeconds (0.2f);

		// A crit gives up 0.2 of multiplier for the crit flag plus two turns of Silence. Otherwise
		// the hit is a non-crit at 3 + D.
		if (C) {
			You.Damage ("沉默", InterimStr * (2.8f + D), true);
			You.Silence = 2;
			You.BuffRe ();
			BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		} else {
			You.Damage (null, InterimStr * (3f + D), false);
			BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		}
		MusicControl.SEPlay ("BeeQueen/BQ_Solemn2");
		yield return new WaitForSeconds (1.8f);
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (0.9f);
	}

	IEnumerator Skill_Cure2 ()
	{
		Me.Anim.Play ("Cure", 0, 0);
		BattelControl.Map_B (true);
		Skill_Cure.gameObject.SetActive (false);		
		Skill_Cure.gameObject.SetActive (true);
		MusicControl.SEPlay ("BeeQueen/BQ_C");

		yield return new WaitForSeconds (0.8f);
		// Negative damage heals: five ticks in the loop plus one after it, each of Poison_Damege.
		for (int x = 0; x < 5; x++) {
			MusicControl.SEPlay ("BeeQueen/BQ_C2");
			Me.Damage (null, -Me.Poison_Damege, false);
			yield return new WaitForSeconds (0.9f);
		}
		Me.Damage (null, -Me.Poison_Damege, false);
		// The logged heal is computed as six times Poison_Damege, not read from the HP change.
		int Cure = Mathf.CeilToInt(Me.Poison_Damege * 6);
		yield return new WaitForSeconds (1.3f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "施展<color=#A43BF2FF>蜂王蜜</color>，恢復<color=#FF0000FF>" + Cure + "</color>生命!");
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (0.8f);
	}



	public void Over_Trun (float x)
	{
		// Speed sets the next wait: Agi 50 after Dance's 1.2 gives ceil(60) = 60. The other lines
		// reset the turn counters and clear any monster stun.
		Me.Speed = Mathf.CeilToInt (Me.Agi * x);
		BattelControl.Monster_Turn = 0;
		BattelControl.Full_Goal = false;

		if (BattelControl.isMonster_Stun) {
			BattelControl.isMonster_Stun = false;
			BattelControl.M_Stun.gameObject.SetActive (BattelControl.isMonster_Stun);	
		}
	}

}
