/*
 * Runs the warrior's four battle actions. N_Atk rolls a shared strength value from Job_Attack,
 * plays an animation and starts a coroutine. The coroutine times the hits, logs the HP difference
 * to the battle diary, then ends the turn with Player.Over_T and Over_Trun. Each skill picks its
 * Over_Trun multiplier from poison, defence or crit results, and it scales the player's next
 * speed. isReset must run first to fill the references and compute Job_Attack.
 */
using UnityEngine;
using System.Collections;

public class isWarrior : MonoBehaviour {

	isPlayer_All Player;
	Player Me;
	Monster You;
	GameControl GameControl;
	_07_BattelControl BattelControl;
	_04_MusicControl MusicControl;

	public GameObject w_Violent;
	public GameObject w_Slam;
	public GameObject w_Flare;

	float InterimStr = 0; //中間值.

	public void isReset () {
		Me = this.gameObject.GetComponent<Player> ();
		this.Player = Me.Player_All;
		this.GameControl = Me.Player_All.GameControl;
		this.BattelControl = Me.Player_All.BattelControl;
		this.You = BattelControl.m_Monster;
		this.MusicControl = this.GameControl.MusicControl;

		// Example: Atk 10, Luk 5, Agi 4 gives 20 + 8 + 3.6 = 31.6, rounded up to 32.
		Job_Attack = Mathf.CeilToInt((Me.Atk * 2.0f) + (Me.Luk * 1.6f) + (Me.Agi * 0.9f));
	}

	int Job_Attack = 0;
    public float isPercentage = 0;
	public void N_Atk (int x , float Percentage){

		InterimStr = Job_Attack * Random.Range (0.9f, 1.2f);
        isPercentage = Percentage;
		switch (x) {
		case 0:

			print ("戰士 - 普通攻擊!!");
			Me.Anim.Play ("Atk", 0, 0);
			StartCoroutine(W_Atk());
			break;
		case 1:

            print ("戰士 - 狂暴!!");
            Me.Anim.Play("Skill", 0, 0);
            StartCoroutine(W_Violent());
			break;
		case 2:

            print ("戰士 - 狂擊!!");
            Me.Anim.Play("Skill2", 0, 0);
            StartCoroutine(W_Slam());
			break;
		case 3:

            Me.Anim.Play("Skill3", 0, 0);
            StartCoroutine(W_Flare());
			break;
		}
	}

    //普通攻擊.
    IEnumerator W_Atk() {

        int Your_Hp = You.HP;//傷害用.
        bool Cri = Random.Range(0, 100) <= Me.Cri_P;//Cri.
        int Ordinary_Passive = 0; //被動的機率初值.
        int Ordinary_Launch = Random.Range(1, 101);//發動的數值.

        //決定天賦被動的機率.
        if (PlayerPrefs.GetInt("Talent2_Lv") == 10) {
            Ordinary_Passive = 75;
        } else {
            Ordinary_Passive = PlayerPrefs.GetInt("Talent2_Lv") * 7;
        }

        yield return new WaitForSeconds(0.5f);
        MusicControl.SEPlay("SkullSoldier/SS_ATK");

        // This armour-break passive has no MVP check; the talent chance is 7 per level and 75 at
        // level 10.
        if (Ordinary_Launch <= Ordinary_Passive) {

            You.Damage("破盾", isPercentage * InterimStr, Cri);
            You.LowDef = true;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary("萊諾對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>破盾</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

            yield return new WaitForSeconds(1.5f);

            // The passive hit ends with multiplier 1.0, the plain hit below with 1.4.
            this.Player.Over_T();
            Over_Trun(1f);

        } else {

            You.Damage(null, isPercentage * InterimStr, Cri);
            BattelControl.m_BattelNote.SaveDiary("萊諾對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

            yield return new WaitForSeconds(1.5f);

            this.Player.Over_T();
            Over_Trun(1.4f);

        }
    }

    //狂暴之心.
    IEnumerator W_Violent(){

        int Player_Hp = this.Player.HP; //治療用的.

        float Cure = 0; // 治療量.
        // Cure is negative and goes to the player's own Damage, and the diary reports the
        // resulting rise in HP. Example: Poison_Damege 5 and Def 10 while poisoned give -30 - 30 =
        // -60.
        if (this.Player.Poison > 0){
            Cure = (-(this.Player.Poison_Damege) * 6) - (Me.Def * 3);
        } else{
            Cure = (-(this.Player.Poison_Damege) * 4) - (Me.Def * 3);
        }

        BattelControl.Map_B(true);
        w_Violent.gameObject.SetActive(false);
        w_Violent.gameObject.SetActive(true);
        MusicControl.SEPlay("Warrior/W33");

        yield return new WaitForSeconds(0.9f);
        this.Player.Damage(null, Cure, false);

        MusicControl.SEPlay("Warrior/cat");
        this.Player.LowDef = true;
        this.Player.Fight = true;
        this.Player.BuffRe();
        GameControl.CameraShake.Play("CameraShake", 0, 0);

        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary("萊諾施展<color=#314FDFFF>狂暴之心</color>，獲得<color=#FF0000FF>鬥志</color>與<color=#FF0000FF>破盾</color>並恢復<color=#FF0000FF>" + (this.Player.HP - Player_Hp) + "</color>生命!");

        BattelControl.Map_B(false);
        this.Player.Over_T();

        // Poison is checked again after the heal to choose multiplier 1.5 or 1.2.
        if (this.Player.Poison > 0) {
            Over_Trun(1.5f);
        } else {
            Over_Trun(1.2f);
        }

    }

    //狂擊之劍.
    IEnumerator W_Slam(){

        int Your_Hp = You.HP;

        bool C = Random.Range(0, 100) <= Me.Cri_P;
        // The float cast keeps HP/MaxHP out of integer division. Example: monster Def 10,
        // InterimStr 40, HP 50 of 100 and isPercentage 1 give 200 + 240 = 440; more missing HP
        // raises the second term.
        float NewAtk = (((You.Def + InterimStr) * 4f) + (InterimStr * 12.0f * (1 -( (float)this.Player.HP / this.Player.MaxHP)))) * isPercentage;
      
		BattelControl.Map_B(true);

		w_Slam.gameObject.SetActive(false);

		yield return new WaitForSeconds (0.85f);
		MusicControl.SEPlay ("w2");
		w_Slam.gameObject.SetActive(true);
		GameControl.CameraShake.Play ("CameraShake", 0, 0);

		// Stun needs this skill's crit roll and a non-MVP monster; it sets the stun flag on
		// BattelControl, not on the monster.
		if( C && !(You.isMVP)) {
            You.Damage("暈眩", NewAtk, C);

			BattelControl.isMonster_Stun = true;
			BattelControl.M_Stun.gameObject.SetActive (true);
			MusicControl.SEPlay ("_stun");
			BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>狂擊之劍</color>，造成<color=#FF0000FF>暈眩</color>與<color=#FF0000FF>"+(Your_Hp - You.HP) +"</color>傷害!");

        } else {
            You.Damage(null, NewAtk, C);
			BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>狂擊之劍</color>，造成<color=#FF0000FF>"+(Your_Hp - You.HP) +"</color>傷害!");
        }

        // Clears the monster's GodShield on both outcomes, after the damage is applied.
        You.GodShield = 0;
        You.BuffRe();

        yield return new WaitForSeconds(1.5f);

		BattelControl.Map_B (false);
        this.Player.Over_T();


        // Multiplier 1.1 when the monster's Def exceeds the warrior's, otherwise 0.9.
        if (You.Def > Me.Def) {
            Over_Trun(1.1f);
        } else {
            Over_Trun(0.9f);
        }

    }

    //狂怒之焰.
    IEnumerator W_Flare(){

        int Your_Hp = You.HP;

		float NewAtk = (InterimStr * 1.7f) * isPercentage;
		float SpeedAdd = 0;

		BattelControl.Map_B (true);

        w_Flare.gameObject.SetActive(false);
		w_Flare.gameObject.SetActive(true);
		MusicControl.SEPlay ("Warrior/W_fire");
        yield return new WaitForSeconds(1.33f);
		MusicControl.SEPlay ("Warrior/FireBoom");
		for( int i = 0 ; i < 3 ; i++  ){
			// The crit chance adds the monster's Cri_P. Each crit deals 1.5 times the damage and
			// adds 0.2 to the turn multiplier, so three crits give 0.8 + 0.6 = 1.4.
			bool C = Random.Range (0, 100) <= Me.Cri_P + You.Cri_P;
			if (C) {
				You.Damage (null, NewAtk*1.5f, true);
				SpeedAdd += 0.2f;
			} else {
				You.Damage (null, NewAtk, false);
			}
			yield return new WaitForSeconds (0.15f);
		}
		GameControl.CameraShake.Play ("CameraShake", 0, 0);

        yield return new WaitForSeconds(1.5f);

		BattelControl.m_BattelNote.SaveDiary ("萊諾對敵人施展<color=#314FDFFF>狂怒之焰</color>，造成<color=#FF0000FF>"+(Your_Hp - You.HP) +"</color>傷害!");

		BattelControl.Map_B (false);
        this.Player.Over_T();
        Over_Trun(0.8f + SpeedAdd);

    }

    //回合數值還原.
    public void Over_Trun(float x) {

        BattelControl.Speed_Effectiveness.text = Mathf.CeilToInt(x * 100) + "%"; //文字化.
        // Works like the magician's Over_Trun but passes argument 2 to isPlayerSpeed; x 1.4 shows
        // "140%".
        Me.Speed = Mathf.CeilToInt(Me.Value_Computer.isPlayerSpeed(2, Me.Agi) * x); // 還原.
        BattelControl.Player_Turn = 0; //戰鬥圖示速度值.
        BattelControl.Full_Goal = false; //還原終點值.
        BattelControl.Locking.gameObject.SetActive(false); //條到底的動畫關閉.

        if (BattelControl.isPlayer_Stun) {
            BattelControl.isPlayer_Stun = false;
            BattelControl.P_Stun.gameObject.SetActive(BattelControl.isPlayer_Stun);
        }

        GameControl.Interpretation_Black.gameObject.SetActive(false);
    }

}
