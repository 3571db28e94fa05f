/*
 * Runs one monster's turns from a fixed, looping skill script. isReset must run first to cache the
 * Monster, the battle controller and the sound controller. Atk then rolls the turn's base power
 * into InterimStr, starts the coroutine for the current SkillTable entry, advances the index and
 * updates the next-attack button. The coroutines time effects and sounds, apply damage or status
 * to the player, write a diary line, and normally finish with Me.Over_T and then Over_Trun.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class _120_Demona : MonoBehaviour 
{
	private Monster Me;
	private _07_BattelControl BattelControl;
	private isPlayer_All You;
	/// <summary>
	/// Atk reads the entries in order and wraps after the twelfth. Each number picks a coroutine in
	/// Atk's switch: 0 normal attack, 1 chain, 2 virus, 3 lightning, 4 night. Virus sits two
	/// entries before the first Lightning, which hits harder on a poisoned player.
	/// </summary>
	private int[] SkillTable = new int[]{0,1,2,0,3,1,4,0,2,0,4,3};
	private int SkillOrder = 0;
	private _04_MusicControl MusicControl;
	/// <summary>
	/// Base power for the current turn. Atk rolls it and the coroutine started by that same call
	/// reads it.
	/// </summary>
	private float InterimStr;

	public GameObject m_Attack;
	public GameObject Go;
	public GameObject m_Virus;
	public GameObject m_Lightning;
	public GameObject m_Night;
	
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
			// While Fight is set, the attack rolls 1.5 to 3.1 times Str, so Str 100 gives 150 to
			// 310. Clearing Fight drops later turns to 0.9 to 1.2.
			InterimStr = Me.Str * Random.Range (1.5f, 3.1f);
			Me.Fight = false;
		} else {
			InterimStr = Me.Str * Random.Range (0.9f, 1.2f);
		}

		switch (SkillTable[SkillOrder])
		{
			case 0: StartCoroutine(Normal_Atk()); 
			break;

			case 1: StartCoroutine(Skill_Chain()); 
			break;

			case 2: StartCoroutine(Skill_Virus()); 
			break;

			case 3: StartCoroutine(Skill_Lightning()); 
			break;

			case 4: StartCoroutine(Skill_Night()); 
			break;

			default: 
				break;
		}

		// The index advances as soon as the coroutine starts, not when it ends, so the wrap and
		// the button check below already see the next entry.
		SkillOrder++;

		if (SkillOrder >= SkillTable.Length) {
			SkillOrder = 0;
		}

		//如果下次會使用技能，就讓玩家可以選技能
		BattelControl.m_NextAttack.interactable = SkillTable [SkillOrder] != 0;
	}

	IEnumerator Normal_Atk ()
	{
		// Turning the effect off and then on restarts it, even if it was left active by the
		// previous attack.
		m_Attack.gameObject.SetActive (false);
		m_Attack.gameObject.SetActive (true);
		// Three hits of a third each add up to about one InterimStr. Random.Range(0, 100) returns
		// 0 to 99, so a Cri_P of 20 crits on 21 of 100 rolls.
		float NewAtk = InterimStr * 0.33f;
		MusicControl.SEPlay ("Soul/Soulstrike_3");
		// HP is captured before any hit, so the diary line reports the total lost across all hits.
		int Your_Hp = You.HP;
		yield return new WaitForSeconds (0.51f);
		for (int x = 0; x < 3; x++) {
			You.Damage (null, NewAtk, Random.Range (0, 100) <= Me.Cri_P);
			yield return new WaitForSeconds (0.12f);
		}
		yield return new WaitForSeconds (1.5f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

		Me.Over_T ();
		Over_Trun (1f);
	}

	IEnumerator Skill_Chain ()
	{
		Me.Anim.Play ("Atk", 0, 0);
		int Your_Hp = You.HP;
		BattelControl.Map_B (true);
		Go.gameObject.SetActive (false);
		// The 30 shift widens the crit window: with Cri_P 20, any roll up to 50 passes, which is
		// 51 of 100. Only the final heavy hit uses this roll.
		bool C = Random.Range (0, 100) - 30 <= Me.Cri_P;
		// The multiplier is the smaller of 0.3 and Your_Hp / You.MaxHP. The fourth hit deals three
		// times that amount.
		float NewAtk = InterimStr * Mathf.Min (0.3f, Your_Hp / You.MaxHP );

		Go.gameObject.SetActive (true);

		yield return new WaitForSeconds (0.15f);
		You.Damage (null, NewAtk, false);
		MusicControl.SEPlay ("Demona/Chain");

		yield return new WaitForSeconds (0.15f);
		You.Damage (null, NewAtk, false);
		MusicControl.SEPlay ("Demona/Chain");

		yield return new WaitForSeconds (0.25f);
		You.Damage (null, NewAtk, false);
		MusicControl.SEPlay ("Demona/Chain");

		yield return new WaitForSeconds (0.65f);
		You.Damage (null, NewAtk * 3, C);
		MusicControl.SEPlay ("Demona/Chain");
		MusicControl.SEPlay ("Demona/D_HA");

		yield return new WaitForSeconds (1.7f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>靈魂枷鎖</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (0.9f);
	}


	IEnumerator Skill_Virus ()
	{
		Me.Anim.Play ("Skill1", 0, 0);
		int Your_Hp = You.HP;

		// Poison length comes from the player hero's Atk: Atk 42 gives 5 + ceil(4.2) = 10 turns.
		int PoisonT = 5 + Mathf.CeilToInt (BattelControl.m_Player.isFight_Hero.Atk * 0.1f);
		BattelControl.Map_B (true);
		m_Virus.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		m_Virus.gameObject.SetActive (true);
		MusicControl.SEPlay ("Demona/V_M");
		MusicControl.SEPlay ("Demona/V_M2");

		yield return new WaitForSeconds (0.2f);
		MusicControl.SEPlay ("Demona/D_HA2");
		float NewAtk = InterimStr * 0.6f;
		for (int x=0; x<4; x++) 
		{
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			You.Damage (null, NewAtk, C);
			yield return new WaitForSeconds (0.3f);
		}

		// After four hits at 0.6, one full-power hit tagged as poison lands. Poison is then
		// overwritten, not added to, and BuffRe runs after the change.
		You.Damage ("中毒", InterimStr, false);
		MusicControl.SEPlay ("Poison_A");
		You.Poison = PoisonT;
		You.BuffRe ();

		yield return new WaitForSeconds (1.5f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>黑噬菌</color>，造成<color=#FF0000FF>中毒</color>" + PoisonT + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (0.8f);
	}

	IEnumerator Skill_Lightning ()
	{
		Me.Anim.Play ("Skill2", 0, 0);
		int Your_Hp = You.HP;
		m_Lightning.gameObject.SetActive (false);
		BattelControl.Map_B (true);
		yield return new WaitForSeconds (0.2f);
		MusicControl.SEPlay ("Demona/D_HA");
		yield return new WaitForSeconds (0.8f);
		m_Lightning.gameObject.SetActive (true);
		MusicControl.SEPlay ("Demona/V_M");
		MusicControl.SEPlay ("SkullSoldier/Sk_2");
		float NewAtk = 0;

		// A poisoned player takes 1.3 times InterimStr per hit instead of 0.8, so the four hits
		// total 5.2 instead of 3.2.
		if (You.Poison > 0) {
			NewAtk = InterimStr * 1.3f;
		} else {
			NewAtk = InterimStr * 0.8f;
		}

		for (int x=0; x<4; x++) 
		{
			bool C = Random.Range (0, 100) <= Me.Cri_P;
			You.Damage (null, NewAtk, C);
			yield return new WaitForSeconds (0.2f);
		}

		yield return new WaitForSeconds (1.5f);
		BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>囚禁酷刑</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B (false);
		Me.Over_T ();
		Over_Trun (0.8f);
	}

	IEnumerator Skill_Night ()
	{
		BattelControl.Map_B (true);
		m_Night.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		m_Night.gameObject.SetActive (true);
		// The player object moves to z -7 for the effect and is put back at z 0 before the turn
		// hands off.
		BattelControl.m_Player.transform.localPosition = new Vector3 (-2.5f, 2f, -7);
		yield return new WaitForSeconds (0.5f);
		BattelControl.GameControl.CameraShake.Play ("CameraShake", 0, 0);
		MusicControl.SEPlay ("wolf_Eyes");

		MusicControl.SEPlay ("Demona/D_HA2");
		You.Damage ("沉默", InterimStr, false);
		if (You.HP > 0) {
			int NextPlayer = 99;
			// Hero numbers 1 to 3 are swapped out: 1 and 2 pass themselves to ForceChange_Pos and
			// 3 passes 0. Higher numbers take only the slow and the silence.
			if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3) {
				switch (BattelControl.m_Player.isFight_Hero.Number_Player) {
				case 1:
					NextPlayer = 1;
					BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>1回合且亞莉亞被嚇跑了!");
					break;

				case 2:
					NextPlayer = 2;
					BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>1回合且萊諾被嚇跑了!");
					break;

				case 3:
					NextPlayer = 0;
					BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>1回合且夏佐被嚇跑了!");
					break;
				}
				BattelControl.m_Player.ForceChange_Pos (NextPlayer);
				// These lines run after ForceChange_Pos, so the speed-bar sprite and the name come
				// from the hero that is now in front.
				Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
				BattelControl.SpeedBar_Player.GetComponent<Image> ().sprite = SP;
				BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
				You.Freeze = true;
				You.Silence = 1;
				You.BuffRe ();
				yield return new WaitForSeconds (2.5f);
			}
			else{
				BattelControl.m_BattelNote.SaveDiary (Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>1回合，但嚇不跑BOSS角色!");
				You.Freeze = true;
				You.Silence = 1;
				You.BuffRe ();
				yield return new WaitForSeconds (2.5f);
			}	

			BattelControl.m_Player.transform.localPosition = new Vector3 (-2.5f, 2f, 0);
			BattelControl.Map_B (false);
			Me.Over_T ();
			Over_Trun (1.2f);
		}
	}

	public void Over_Trun (float x)
	{
		// The next wait scales with Agi: Agi 45 with the 0.9 used after the chain gives ceil(40.5)
		// = 41. Monster_Turn and Full_Goal are reset, and any monster stun is cleared with its
		// icon hidden.
		Me.Speed = Mathf.CeilToInt (Me.Agi * x);
		BattelControl.Monster_Turn = 0;
		BattelControl.Full_Goal = false;

		if (BattelControl.isMonster_Stun) {
			BattelControl.isMonster_Stun = false;
			BattelControl.M_Stun.gameObject.SetActive (BattelControl.isMonster_Stun);	
		}
	}

}
