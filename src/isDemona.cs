/*
 * Runs this monster's attack turn: N_Atk picks the player target and a per-hit damage, then a
 * coroutine deals four timed hits with sound and a map effect, then resets turn state. isReset
 * must run first to cache the references.
 */
using System.Collections;
using UnityEngine;

public class isDemona : MonoBehaviour {
	private Monster Me;
	private _07_BattelControl BattelControl;
	
	private isPlayer_All You;
	
	private _04_MusicControl MusicControl;
	public GameObject Go;
	
	/// <summary>
	/// Per-hit damage set by N_Atk and read by every hit in M_ArmyS.
	/// </summary>
	private float InterimStr;
	
	public void isReset() {
		Me = gameObject.GetComponent<Monster>();
		BattelControl = Me.BattelControl;
		MusicControl = Me.GameControl.MusicControl;
	}
	
	public void N_Atk() {
		You = BattelControl.m_Player;
		
		//如果是第一方攻擊，傷害提高
		if (Me.Fight) {
			InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
			// Clearing Fight limits the 1.5–3.1 multiplier to the first attack.
			Me.Fight = false;
		} else
			InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
		
		// Integer Random.Range excludes its maximum, so Choice is always 1.
		int Choice = Random.Range(1,2);
		
		switch (Choice) {
			case 1:
				print("黛茉娜 - 靈魂衝擊!!");
				Me.Anim.Play("Atk", 0, 0);
				StartCoroutine(M_ArmyS());
				break;
		}
	}
	
	private IEnumerator M_ArmyS() {
		BattelControl.Map_B(true);
		Go.gameObject.SetActive(false);
		
		// The roll is 0–99, so with Cri_P 20 the final hit crits on 50 or less.
		bool C = Random.Range(0, 100) <= Me.Cri_P + 30;
		
		Go.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.15f);
		You.Damage(null, InterimStr, false);		MusicControl.SEPlay("Demona/Chain");
		yield return new WaitForSeconds(0.15f);
		You.Damage(null, InterimStr, false);		MusicControl.SEPlay("Demona/Chain");
		yield return new WaitForSeconds(0.25f);
		You.Damage(null, InterimStr, false);		MusicControl.SEPlay("Demona/Chain");
		yield return new WaitForSeconds(0.65f);
		You.Damage(null, InterimStr * 3, C);		MusicControl.SEPlay("Demona/Chain");
		yield return new WaitForSeconds(1.7f);
		BattelControl.Map_B(false);
		
		Me.Over_T();
		Over_Trun(1.0f);
	}
	
	public void Over_Trun(float x) {
		// Agi 7 with x 1.0 gives Speed 7.
		Me.Speed =  Mathf.CeilToInt(Me.Agi * x);
		BattelControl.Monster_Turn = 0;
		BattelControl.Full_Goal = false;
		
		if (BattelControl.isMonster_Stun) {
			BattelControl.isMonster_Stun = false;
			BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
		}
	}	
}
