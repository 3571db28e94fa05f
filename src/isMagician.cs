/*
 * Runs the magician's four battle actions. N_Atk rolls a shared strength value, plays an animation
 * and starts one coroutine. The coroutine waits for the effect timing, applies hits to the monster
 * through Damage, writes the HP lost into the battle diary, then ends the turn with Player.Over_T
 * followed by Over_Trun. The Over_Trun multiplier scales the player's next speed. isReset must run
 * first, since it fills the Player, Monster and control references and computes Job_Attack from
 * the current stats.
 */
using UnityEngine;
using System.Collections;

public class isMagician : MonoBehaviour {
    
	/// <summary>
	/// Filled by isReset; the monster is read from BattelControl.m_Monster at that moment, so a new
	/// monster there needs another isReset.
	/// </summary>
	isPlayer_All Player;
	Player Me;
	Monster You;
	GameControl GameControl;
	_07_BattelControl BattelControl;
	_04_MusicControl MusicControl;

	/// <summary>
	/// Effect objects are switched off and back on, so each cast enables them again from an
	/// inactive state.
	/// </summary>
	public GameObject m_Fire;
	public GameObject m_Thunder;
	public GameObject m_Wind;

	float InterimStr = 0; //中間值.

	public void isReset () {
		Me = this.gameObject.GetComponent<Player> ();
		this.Player = Me.Player_All;
		this.GameControl = Me.Player_All.GameControl;
		this.BattelControl = Me.Player_All.BattelControl;
		this.You = BattelControl.m_Monster;
		this.MusicControl = this.GameControl.MusicControl;

		// Example: Atk 10, Luk 5, Agi 4 gives 22 + 9 + 4 = 35.
		Job_Attack = Mathf.CeilToInt ((Me.Atk * 2.2f) + (Me.Luk * 1.8f) + (Me.Agi));

	}

	int Job_Attack = 0;
	public float isPercentage = 0;
	public void N_Atk (int x , float Percentage){

		// Float Random.Range includes both ends, so Job_Attack 35 yields 31.5 to 42; the coroutine
		// this call starts reads the value.
		InterimStr = Job_Attack * Random.Range (0.9f, 1.2f);
		isPercentage = Percentage;
		// Only 0 to 3 start an action; any other x starts no coroutine, so Over_Trun is not
		// called.
		switch (x) {
		case 0:

			print ("魔法師 - 普通攻擊!!");
			Me.Anim.Play ("Atk", 0, 0);
			StartCoroutine(M_Atk());
			break;
		case 1:

			Me.Anim.Play ("Skill", 0, 0);
			StartCoroutine(Fire_Atk());
			break;
		case 2:

			print ("魔法師 - 雷擊術!!");
			Me.Anim.Play ("Skill", 0, 0);
			StartCoroutine(Thunder_Atk());
			break;
		case 3:

			print ("魔法師 - 冰暴術!!");
			Me.Anim.Play ("Skill", 0, 0);
			StartCoroutine(Wind_Atk());
			break;
		}	
	}

    //普通攻擊.
    IEnumerator M_Atk () {

        int Your_Hp = You.HP; //傷害用.
        // Random.Range(0, 100) yields 0 to 99, so Cri_P 20 crits on 21 of 100 rolls.
        bool Cri = Random.Range(0, 100) <= Me.Cri_P;//Cri.
        int Ordinary_Passive = 0; //被動的機率初值.
        // The roll is 1 to 100 against a percent chance; each talent level adds 7 (level 3 gives
        // 21), and level 10 jumps to 75 instead of 70.
        int Ordinary_Launch = Random.Range(1, 101);//發動的數值.

        //決定天賦被動的機率.
        if (PlayerPrefs.GetInt("Talent2_Lv") == 10) {
            Ordinary_Passive = 75;
        } else {
            Ordinary_Passive = PlayerPrefs.GetInt("Talent2_Lv") * 7;
        }

        yield return new WaitForSeconds(0.83f);
        MusicControl.SEPlay("Magician/M_Natk");

        // The silence passive never applies to an MVP monster, which takes the plain hit instead.
        if (Ordinary_Launch <= Ordinary_Passive && !(You.isMVP)) {

            You.Silence = 1;
            You.Damage("沉默",isPercentage * InterimStr , Cri);
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary("亞莉亞對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>沉默</color>1回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

            yield return new WaitForSeconds(1.0f);

            // Over_T runs before Over_Trun; the multiplier is 1.0 after a silence and 1.3 after a
            // plain hit.
            this.Player.Over_T();
            Over_Trun(1f);

        } else {

            You.Damage(null,isPercentage * InterimStr , Cri);
            BattelControl.m_BattelNote.SaveDiary("亞莉亞對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

            yield return new WaitForSeconds(1.4f);

            this.Player.Over_T();
            Over_Trun(1.3f);

        }
    }

    //火球術.
    IEnumerator Fire_Atk() {
        
		int Your_Hp = You.HP;
		float NewAtk = ((InterimStr * 2.2f) + (Me.Atk * 1.2f)) *isPercentage;

		BattelControl.Map_B (true);
		m_Fire.gameObject.SetActive (false);

		yield return new WaitForSeconds (0.8f);

		m_Fire.gameObject.SetActive (true);
		// Three hits with separate crit rolls; the diary total comes from the HP captured before
		// the first hit.
		for( int i = 0 ; i < 3 ; i++  ){
			MusicControl.SEPlay ("Magician/MM");
			bool C = Random.Range (0, 100) <= Me.Cri_P;

			yield return new WaitForSeconds (0.25f);
			You.Damage (null, NewAtk, C);
			GameControl.CameraShake.Play ("CameraShake", 0, 0);
		}

		yield return new WaitForSeconds (1.5f);
		BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>火球術</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        

   
		BattelControl.Map_B (false);
        this.Player.Over_T();
        Over_Trun(0.7f);

    }

    //雷擊術.
    IEnumerator Thunder_Atk() {

        int Your_Hp = You.HP;
		float NewAtk = ((InterimStr * 0.5f) + ( Me.Luk * 1.2f)) *isPercentage;

        BattelControl.Map_B(true);
		m_Thunder.gameObject.SetActive (false);

		yield return new WaitForSeconds (1.0f);

		m_Thunder.gameObject.SetActive (true);
		MusicControl.SEPlay ("Magician/M_Thunder");
		for( int i = 0 ; i < 6 ; i++  ){

			bool C = Random.Range (0, 100) <= Me.Cri_P;

			yield return new WaitForSeconds (0.15f);
			You.Damage (null, NewAtk, C);
			GameControl.CameraShake.Play ("CameraShake", 0, 0);
		}

		yield return new WaitForSeconds (0.15f);

		if (!( You.isMVP)) {
			You.Damage ("沉默", NewAtk, Random.Range (0, 100) <= Me.Cri_P);

			// Integer Range excludes the upper bound, so silence lasts 2 or 3 rounds.
			int x = Random.Range (2, 4);
			You.Silence = x;
			You.BuffRe ();
			BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>雷擊術</color>，造成<color=#FF0000FF>沉默</color>" + x + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

		} else {
			You.Damage (null, NewAtk, Random.Range (0, 100) <= Me.Cri_P);
			BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>雷擊術</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
		}
                
		yield return new WaitForSeconds (1.5f);

		BattelControl.Map_B (false);
        this.Player.Over_T();
        Over_Trun(0.9f);

    }

    //冰暴術.
    IEnumerator Wind_Atk() {

        int Your_Hp = You.HP;
		float NewAtk = (InterimStr + Me.Agi * 1.2f) * isPercentage;

        BattelControl.Map_B(true);

        m_Wind.gameObject.SetActive(false);
		m_Wind.gameObject.SetActive(true);
		MusicControl.SEPlay ("Magician/02wind02");

		You.Freeze = true;
		You.Afterimage = 0;

		yield return new WaitForSeconds (1.2f);

		// Halves the monster's turn progress, then maps it onto the speed bar, where 0 to 500
		// spans -140 to 140: 400 becomes 200 and the marker moves to -140 + 0.4 × 280 = -28.
		GameControl.BT.Monster_Turn = GameControl.BT.Monster_Turn * 0.5f;
		float M_x;
		M_x = -140 + (GameControl.BT.Monster_Turn / 500.0f) * 280;
		LeanTween.moveLocalX (GameControl.BT.SpeedBar_Monster, M_x, 0.8f);

		You.BuffRe ();
		// i runs from 1 to 3, so there are three hits here plus the slowing hit below, four in
		// all.
		for (int i = 1 ; i < 4 ; i++){
			MusicControl.SEPlay ("Magician/IceBreak");
			You.Damage (null, NewAtk, Random.Range (0, 100) <= Me.Cri_P);
			yield return new WaitForSeconds (0.2f);
		}

		MusicControl.SEPlay ("Magician/IceBreak");
		You.Damage ("緩速", NewAtk, Random.Range (0, 100) <= Me.Cri_P);
		yield return new WaitForSeconds (1.5f);
		BattelControl.m_BattelNote.SaveDiary ("亞莉亞對敵人施展<color=#314FDFFF>冰暴術</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

		BattelControl.Map_B (false);
        this.Player.Over_T();
        Over_Trun(0.85f);
    }

    //回合數值還原.
    public void Over_Trun(float x) {

        // Example: x 0.85 shows "85%" and sets Speed to the ceiling of 0.85 times what
        // isPlayerSpeed returns for argument 1 and Agi.
        BattelControl.Speed_Effectiveness.text = Mathf.CeilToInt(x * 100) + "%"; //文字化.
        Me.Speed = Mathf.CeilToInt(Me.Value_Computer.isPlayerSpeed(1, Me.Agi) * x); // 還原.
        BattelControl.Player_Turn = 0; //戰鬥圖示速度值.
        BattelControl.Full_Goal = false; //還原終點值.
        BattelControl.Locking.gameObject.SetActive(false); //條到底的動畫關閉.

        // A stun flag on the player is cleared once the player has acted.
        if (BattelControl.isPlayer_Stun) {
            BattelControl.isPlayer_Stun = false;
            BattelControl.P_Stun.gameObject.SetActive(BattelControl.isPlayer_Stun);
        }

        GameControl.Interpretation_Black.gameObject.SetActive(false);
    }
}
