/*
 * Holds one monster's battle state. Re_Value scales the inspector base stats by the saved player
 * level and difficulty, and ReLife copies them into a fresh fight and clears every status. During
 * battle, isAtk runs on the monster's turn, Damage runs for each hit or heal, and Over_T runs at
 * round end. Per-species behaviour lives in a separate component on the same object, chosen by
 * Number_Monster in switch statements. Each change to HP or status updates the HP bar, HP text and
 * status icons on BattelControl, and a normal death plays Die and calls Battel_End(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class Monster : MonoBehaviour
{
	[HideInInspector]public GameControl GameControl;//遊戲控制中心.
	[HideInInspector]public _07_BattelControl BattelControl;//戰鬥控制中心.
	[HideInInspector]public _05_Treasure Treasure;
	[HideInInspector]public Animator Anim;//撥放動畫.

	/// <summary>
	/// Taken from child index 0 in Awake, and switched off and on again on each damaging hit.
	/// </summary>
	[HideInInspector]public GameObject DamegeSE;//受擊音效

	//魔物數值
	[Header("【魔物名稱】")]public string Name_Monster;//怪物名稱
	[Header("【魔物編號】")]public int Number_Monster;//魔物編號
	[Range(1,99999),Header("【魔物的數值】")]public int HP_Value;//魔物的血量.
	[Range(1,150)]public int STR_Value;//魔物的攻擊.
	[Range(1,150)]public int DEF_Value;//魔物的防禦.
	[Range(1,150)]public int AGI_Value;//魔物的速度.
	[Range(1,150)]public int LUK_Value;//魔物的幸運.

	//設定值(The setting value - 遊戲中使用的值)
	[HideInInspector]public float MaxHP;//魔物的最大血量
	[HideInInspector]public int HP;//魔物的血量
	[HideInInspector]public int Str;//魔物的攻擊
	[HideInInspector]public int Def;//魔物的防禦
	[HideInInspector]public int Agi;//魔物的速度
	[HideInInspector]public int Luk;//魔物的幸運

	//每級遞增(Progressive every Lv)
	public float HP_Lv;
	/// <summary>
	/// These growth rates, with HP_Lv above, are multiplied by the saved player Lv and added to the
	/// base values in Re_Value before the difficulty multiplier.
	/// </summary>
	public float Str_Lv;
	public float Def_Lv;
	public float Agi_Lv;
	public float Luk_Lv;

	//幸運的機率(LUK Probability)
	[HideInInspector]public float Cri_P;//怪物的會心一擊率
	//速度(Speed)
	[HideInInspector]public int Speed;
	//狀態(接到 true/無效 false)
	[HideInInspector]public bool LowDef;//是否防禦下降
	/// <summary>
	/// Silence and Dragon_Fire are round counters that Over_T lowers by one each round; their icons
	/// show only while above 0.
	/// </summary>
	[HideInInspector]public int Silence;//靜默
	/// <summary>
	/// Remaining poison rounds; each one costs 2 × Poison_Damege HP in Over_T.
	/// </summary>
	[HideInInspector]public int Poison;//是否中毒
	[HideInInspector]public bool Freeze;//冰凍
	[HideInInspector]public bool Fight;//戰意高昂
	[HideInInspector]public int Afterimage;//殘影
	[HideInInspector]public int Dragon_Fire;//灼燒
	/// <summary>
	/// While above 0, Def_m scales incoming damage by 0.75.
	/// </summary>
	[HideInInspector]public int GodShield;//神護

	/// <summary>
	/// Fraction of damage blocked, set in ReLife as k/(5 + k) with k = Def × 0.06, so it approaches
	/// but never reaches 1; Def 50 gives 3/8 = 0.375.
	/// </summary>
	float Defensive;//防禦減傷
	/// <summary>
	/// Same curve with half the factor, used for a single hit while LowDef is set; Def 50 gives
	/// 1.5/6.5, about 0.23.
	/// </summary>
	float Defensive_Half;//防禦減免.

	[HideInInspector]public int Poison_Damege;//毒傷

	[Header("【這個怪物在第幾層開始會出現、第幾層絕跡】")]public int m_Appear;
	public int m_NoAppear;

	[Header("【Boss級魔物】")]public bool isMVP;//是不是MVP魔物
	public int isMainBoss;//是不是大魔王

	/// <summary>
	/// isAtk moves the monster to A_pos before attacking, and Over_T puts it back at B_pos.
	/// </summary>
	private Vector3 A_pos = new Vector3(2.5f,2,-3), B_pos = new Vector3(2.5f,2,0);//怪物遊走時的路線

	private void Awake() 
	{
		// Finds the scene object named GameControl and takes BattelControl from its BT field, so
		// both must exist first; ReLife calls Awake again to refresh these references.
		Anim = gameObject.GetComponent<Animator>();
		GameControl = GameObject.Find("GameControl").GetComponent<GameControl>();
		Treasure = gameObject.GetComponent<_05_Treasure>();
        BattelControl = GameControl.BT;

        DamegeSE = gameObject.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// Must run before ReLife, which takes MaxHP from the HP computed here.
    /// </summary>
    public void Re_Value()
	{
		//【怪物難易度】
        float HP_Level = 0;
        float Str_Level = 0;
        float Def_Level = 0;
        float Agi_Level = 0;		
		// Difficulty comes from PlayerPrefs; any value other than 1–3 leaves all four multipliers
		// at 0, so HP, Str, Def and Agi come out as 0.
		switch(PlayerPrefs.GetInt("DifficultLV"))
		{
			case 1://簡易
				print("難度 - 簡易");
				HP_Level = 0.7f;
                Str_Level = 0.4f;
                Def_Level = 0.5f;
                Agi_Level = 0.6f;
                break;
			case 2://困難
				print("難度 - 困難");
				HP_Level = 0.8f;
                Str_Level = 0.6f;
                Def_Level = 0.7f;
                Agi_Level = 0.8f;
                break;
			case 3://噩夢
				print("難度 - 噩夢");
				HP_Level = 0.9f;
                Str_Level = 0.85f;
                Def_Level = 0.85f;
                Agi_Level = 0.9f;
                break;
		}
		//【怪物數值調整】遊戲使用數值 = 系統基礎數值 + (怪物加級數值 * Lv)	
		HP = Mathf.CeilToInt(HP_Level * (HP_Value + HP_Lv * PlayerPrefs.GetInt("Lv")));
		// Each stat is the difficulty multiplier × (base + growth × Lv), rounded up. For example,
		// Str_Value 40, Str_Lv 2, Lv 5 on difficulty 2 gives ceil(0.6 × 50) = 30, and HP_Value
		// 100, HP_Lv 10 gives ceil(0.8 × 150) = 120.
		Str = Mathf.CeilToInt(Str_Level * (STR_Value + Str_Lv * PlayerPrefs.GetInt("Lv")));
		Def = Mathf.CeilToInt(Def_Level * (DEF_Value + Def_Lv * PlayerPrefs.GetInt("Lv")));
		Agi = Mathf.CeilToInt(Agi_Level * (AGI_Value + Agi_Lv * PlayerPrefs.GetInt("Lv")));
		// Luck is the only stat not scaled by difficulty; difficulty instead sets how much of it
		// becomes Cri_P below.
		Luk = Mathf.CeilToInt(LUK_Value + Luk_Lv * PlayerPrefs.GetInt("Lv"));

		// Cri_P is Luk × 0.2, 0.3 or 0.4 for difficulty 1–3, so Luk 30 on difficulty 3 gives 12;
		// any other value keeps the previous Cri_P.
		switch(PlayerPrefs.GetInt("DifficultLV"))
		{
			case 1://簡易
				Cri_P = Luk * 0.2f;
				break;
			case 2://困難
				Cri_P = Luk * 0.3f;
				break;
			case 3://噩夢
				Cri_P = Luk * 0.4f;
				break;					
		}
	}
	//重生魔物(Reborn This Monster)
	public void ReLife()
	{
		// Rebinds component references before anything below uses Anim or BattelControl.
		Awake();
		Anim.Play("Wait",0,0);

		DamegeSE.gameObject.SetActive(false);

		//【狀態】
        MaxHP = HP;
        // MaxHP was just taken from the current HP, so the bar starts full at whatever Re_Value
        // produced.
        BattelControl.M_HPText.text = "" + HP;
		BattelControl.M_HPBar.fillAmount = 1;

		// One percent of max HP, rounded up; 120 max HP gives 2, and Over_T deals twice this per
		// poisoned round.
		Poison_Damege = Mathf.CeilToInt(MaxHP * 0.01f);
		// Both reductions are fixed here from Def, so a later change to Def does not affect damage
		// until ReLife runs again.
		Defensive = (Def * 0.06f)/(5f + Def*0.06f);
		Defensive_Half = (Def * 0.03f)/(5f + Def*0.03f);

		// Every status is cleared before BuffRe redraws the icons.
		LowDef = Freeze = Fight = false;
		Silence = Poison = Afterimage = Dragon_Fire = GodShield = 0;
		BuffRe();
		Speed = Agi; 
		// Runs after the shared reset, so species setup can override these values.
		isReset();//該怪物專屬初始化設定.
		BattelControl.isBoss.SetActive(isMVP);
	}

	//該怪物專屬初始化設定
	public void isReset()
	{
		// Forwards to the species component matching Number_Monster, which must be on the same
		// object; numbers without a case, such as 4 or 130, do nothing.
		switch (Number_Monster) 
		{
			case 1: this.gameObject.GetComponent<isSlime>().isReset(); break;
			case 2: this.gameObject.GetComponent<isSlime_Blue>().isReset(); break;
			case 3: this.gameObject.GetComponent<isSlime_Green>().isReset(); break;
						
			case 5: this.gameObject.GetComponent<isPupa>().isReset(); break;
			case 6: this.gameObject.GetComponent<isBeeSoldier>().isReset(); break;
			case 7: this.gameObject.GetComponent<isBeeGuards>().isReset(); break;
			case 8: this.gameObject.GetComponent<isBeeChief>().isReset(); break;
			case 9: this.gameObject.GetComponent<isDesertWolf>().isReset(); break;
			case 10: this.gameObject.GetComponent<isSnowWolf>().isReset(); break;
			case 11: this.gameObject.GetComponent<isIceGiant>().isReset(); break;
			case 12: this.gameObject.GetComponent<isCatArcher>().isReset(); break;
			case 13: this.gameObject.GetComponent<isCatAssassin>().isReset(); break;
			case 14: this.gameObject.GetComponent<isSkullSoldier>().isReset(); break;
			case 15: this.gameObject.GetComponent<isSkullLancer>().isReset(); break;
			case 16: this.gameObject.GetComponent<isSoul>().isReset(); break;
			case 17: this.gameObject.GetComponent<isSnowBeast>().isReset(); break;

			
			case 101: this.gameObject.GetComponent<_101_BigSlime>().isReset(); break;
			case 102: this.gameObject.GetComponent<_102_BeeQueen>().isReset(); break;
			case 103: this.gameObject.GetComponent<_103_PoisonSlime>().isReset(); break;
			case 104: this.gameObject.GetComponent<_104_Knight>().isReset(); break;
			case 105: this.gameObject.GetComponent<_105_BeeQueen>().isReset(); break;
			case 106: this.gameObject.GetComponent<_106_WolfKing>().isReset(); break;
			case 107: this.gameObject.GetComponent<_107_IceTitan>().isReset(); break;
			case 108: this.gameObject.GetComponent<_108_BeeQueen>().isReset(); break;
			case 109: this.gameObject.GetComponent<_109_SilverWolf>().isReset(); break;
			case 110: this.gameObject.GetComponent<_110_Yukihime>().isReset(); break;
			case 111: this.gameObject.GetComponent<_111_CatBravo>().isReset(); break;
			case 112: this.gameObject.GetComponent<_112_Yukihime>().isReset(); break;
			case 113: this.gameObject.GetComponent<_113_BeeQueen>().isReset(); break;
			case 114: this.gameObject.GetComponent<_114_CatMarksman>().isReset(); break;
			case 115: this.gameObject.GetComponent<_115_Major>().isReset(); break;
			case 116: this.gameObject.GetComponent<_116_Yukihime>().isReset(); break;
			case 117: this.gameObject.GetComponent<_117_Demona>().isReset(); break;
			case 118: this.gameObject.GetComponent<_118_Coward>().isReset(); break;
			case 119: this.gameObject.GetComponent<_119_Cavalry>().isReset(); break;
			case 120: this.gameObject.GetComponent<_120_Demona>().isReset(); break;
			case 121: this.gameObject.GetComponent<_121_BeeQueen>().isReset(); break;
			case 122: this.gameObject.GetComponent<_122_Yukihime>().isReset(); break;
			case 123: this.gameObject.GetComponent<_123_Demona>().isReset(); break;
			case 124: this.gameObject.GetComponent<_124_BeeQueen>().isReset(); break;
			case 125: this.gameObject.GetComponent<_125_Yukihime>().isReset(); break;
			case 126: this.gameObject.GetComponent<_126_Demona>().isReset(); break;
			case 127: this.gameObject.GetComponent<_127_BeeQueen>().isReset(); break;
			case 128: this.gameObject.GetComponent<_128_Yukihime>().isReset(); break;
			case 129: this.gameObject.GetComponent<_129_Demona>().isReset(); break;
			case 131: this.gameObject.GetComponent<_131_BeeQueen>().isReset(); break;
			case 132: this.gameObject.GetComponent<_132_Yukihime>().isReset(); break;
			case 133: this.gameObject.GetComponent<_133_Demona>().isReset(); break;
		}			
	}

	//【進行攻擊】
	public void isAtk()
	{
		//被釘刺.
		if(BattelControl.isMonster_Stun)
		{
			// When BattelControl flags a stun, the attack is skipped and the species component's
			// Over_Trun is called with 1.4. Only numbers 1–17 have a case here, so other numbers
			// make no call.
			print("怪物暈了!!");
			switch (Number_Monster)
			{
				case 1: this.gameObject.GetComponent<isSlime>().Over_Trun(1.4f); break;
				case 2: this.gameObject.GetComponent<isSlime_Blue>().Over_Trun(1.4f); break;
				case 3: this.gameObject.GetComponent<isSlime_Green>().Over_Trun(1.4f); break;

				case 5: this.gameObject.GetComponent<isPupa>().Over_Trun(1.4f); break;
				case 6: this.gameObject.GetComponent<isBeeSoldier>().Over_Trun(1.4f); break;
				case 7: this.gameObject.GetComponent<isBeeGuards>().Over_Trun(1.4f); break;
				case 8: this.gameObject.GetComponent<isBeeChief>().Over_Trun(1.4f); break;
				case 9: this.gameObject.GetComponent<isDesertWolf>().Over_Trun(1.4f); break;
				case 10: this.gameObject.GetComponent<isSnowWolf>().Over_Trun(1.4f); break;
				case 11: this.gameObject.GetComponent<isIceGiant>().Over_Trun(1.4f); break;
				case 12: this.gameObject.GetComponent<isCatArcher>().Over_Trun(1.4f); break;
				case 13: this.gameObject.GetComponent<isCatAssassin>().Over_Trun(1.4f); break;
				case 14: this.gameObject.GetComponent<isSkullSoldier>().Over_Trun(1.4f); break;
				case 15: this.gameObject.GetComponent<isSkullLancer>().Over_Trun(1.4f); break;
				case 16: this.gameObject.GetComponent<isSoul>().Over_Trun(1.4f); break;
				case 17: this.gameObject.GetComponent<isSnowBeast>().Over_Trun(1.4f); break;
			}
		}

		//正常進行攻擊.
		else 
		{
			// Moves to A_pos before attacking; Over_T returns the monster to B_pos.
			this.gameObject.transform.position = A_pos;
			switch (Number_Monster)
			{
				case 1: this.gameObject.GetComponent<isSlime>().Atk(); break;
				case 2: this.gameObject.GetComponent<isSlime_Blue>().Atk(); break;
				case 3: this.gameObject.GetComponent<isSlime_Green>().Atk(); break;
				
				case 5: this.gameObject.GetComponent<isPupa>().Atk(); break;
				case 6: this.gameObject.GetComponent<isBeeSoldier>().Atk(); break;
				case 7: this.gameObject.GetComponent<isBeeGuards>().Atk(); break;
				case 8: this.gameObject.GetComponent<isBeeChief>().Atk(); break;
				case 9: this.gameObject.GetComponent<isDesertWolf>().Atk(); break;
				case 10: this.gameObject.GetComponent<isSnowWolf>().Atk(); break;
				case 11: this.gameObject.GetComponent<isIceGiant>().Atk(); break;
				case 12: this.gameObject.GetComponent<isCatArcher>().Atk(); break;
				case 13: this.gameObject.GetComponent<isCatAssassin>().Atk(); break;
				case 14: this.gameObject.GetComponent<isSkullSoldier>().Atk(); break;
				case 15: this.gameObject.GetComponent<isSkullLancer>().Atk(); break;
				case 16: this.gameObject.GetComponent<isSoul>().Atk(); break;
				case 17: this.gameObject.GetComponent<isSnowBeast>().Atk(); break;
			
				case 101: this.gameObject.GetComponent<_101_BigSlime>().Atk(); break;
				case 102: this.gameObject.GetComponent<_102_BeeQueen>().Atk(); break;
				case 103:this.gameObject.GetComponent<_103_PoisonSlime>().Atk(); break;
				case 104:this.gameObject.GetComponent<_104_Knight>().Atk(); break;
				case 105:this.gameObject.GetComponent<_105_BeeQueen>().Atk(); break;
				case 106:this.gameObject.GetComponent<_106_WolfKing>().Atk(); break;
				case 107:this.gameObject.GetComponent<_107_IceTitan>().Atk(); break;
				case 108:this.gameObject.GetComponent<_108_BeeQueen>().Atk(); break;
				case 109:this.gameObject.GetComponent<_109_SilverWolf>().Atk(); break;
				case 110:this.gameObject.GetComponent<_110_Yukihime>().Atk(); break;
				case 111:this.gameObject.GetComponent<_111_CatBravo>().Atk(); break;
				case 112:this.gameObject.GetComponent<_112_Yukihime>().Atk(); break;
				case 113:this.gameObject.GetComponent<_113_BeeQueen>().Atk(); break;
				case 114:this.gameObject.GetComponent<_114_CatMarksman>().Atk(); break;
				case 115:this.gameObject.GetComponent<_115_Major>().Atk(); break;
				case 116:this.gameObject.GetComponent<_116_Yukihime>().Atk(); break;
				case 117:this.gameObject.GetComponent<_117_Demona>().Atk(); break;
				case 118:this.gameObject.GetComponent<_118_Coward>().Atk(); break;
				case 119:this.gameObject.GetComponent<_119_Cavalry>().Atk(); break;
				case 120:this.gameObject.GetComponent<_120_Demona>().Atk(); break;
				case 121:this.gameObject.GetComponent<_121_BeeQueen>().Atk(); break;
				case 122:this.gameObject.GetComponent<_122_Yukihime>().Atk(); break;
				case 123:this.gameObject.GetComponent<_123_Demona>().Atk(); break;
				case 124:this.gameObject.GetComponent<_124_BeeQueen>().Atk(); break;
				case 125:this.gameObject.GetComponent<_125_Yukihime>().Atk(); break;
				case 126:this.gameObject.GetComponent<_126_Demona>().Atk(); break;
				case 127:this.gameObject.GetComponent<_127_BeeQueen>().Atk(); break;
				case 128:this.gameObject.GetComponent<_128_Yukihime>().Atk(); break;
				case 129:this.gameObject.GetComponent<_129_Demona>().Atk(); break;
				case 131:this.gameObject.GetComponent<_131_BeeQueen>().Atk(); break;
				case 132:this.gameObject.GetComponent<_132_Yukihime>().Atk(); break;
				case 133:this.gameObject.GetComponent<_133_Demona>().Atk(); break;
			}
		}
	}

	//【受到傷害】(Damage)(受傷方 受傷數值 是否會心)
	public void Damage(string F,float D,bool Crit)
	{
		// Does nothing once HP is 0 or the battle is over, so hits after death change nothing.
		if(HP>0 && !GameControl.BT.GameOver)
		{
			//HP回復
			if(D < 0)
			{	
				// A negative D is healing: D = -25.4 heals 25, and HP is then capped at MaxHP.
				int Cure = Mathf.RoundToInt(D * -1);
				GameControl.HP_Pool.Cure(gameObject.transform.position,Cure);
				HP += Cure;
				if(HP > MaxHP){HP = Mathf.RoundToInt(MaxHP);}
			}
			//扣血
			else 
			{
				Anim.Play("Injured",0,0);
				if(Crit)
				{
					// A critical hit multiplies raw damage by 1.5 before defence. D 100 against
					// Def 50 gives ceil(150 × 0.625) = 94, against 63 for a normal hit.
					int Damage_1 = Def_m(D*1.5f);
					GameControl.HP_Pool.Cri(F,gameObject.transform.position,-Damage_1);
					HP -= Damage_1;
					GameControl.CameraShake.Play("CameraShake",0,0);
				}
				else 
				{
					int Damage_2 = Def_m(D);
					GameControl.HP_Pool.ReUse(F,gameObject.transform.position,-Damage_2);
					HP -= Damage_2;
				}
				// Turning the sound object off and on re-enables it on every hit, even if it was
				// still active from the previous one.
				DamegeSE.gameObject.SetActive(false);
				DamegeSE.gameObject.SetActive(true);
			}

			//血量 - 不能低於 - 0(HP - cannot be less than 0)
			HP = Mathf.Max(HP,0);
			
			//怪物當前剩餘生命
			BattelControl.M_HPBar.fillAmount = (float)HP / MaxHP;
			BattelControl.M_HPText.text = "" + HP;

			if(HP > 0)
			{

				// The low-HP music starts once, when the bar first falls below half; MusicSwitch
				// then stays true, so later hits do not restart it.
				if(!BattelControl.MusicSwitch )
				{
					if(BattelControl.M_HPBar.fillAmount < 0.5f )
					{
						BattelControl.MusicSwitch = true;
						GameControl.MusicControl.MusicPlay(2,0);//播放怪物血量低於一半的BGM.
					}
				}

				
			}

			//隱藏魔王 - 不能死亡.
			else if(Number_Monster == 17)
			{
				// Monster number 17 is held at 1 HP instead of dying.
				HP = 1;
				BattelControl.M_HPBar.fillAmount = (float)HP / MaxHP;
				BattelControl.M_HPText.text = "" + HP;
			}
			
			else 
			{
				Anim.Play("Die",0,0);
				// Death plays Die and ends the battle by passing false to Battel_End.
				BattelControl.Battel_End(false);			
			}
		}	
	}
	//Defense - 防禦的計算公式(The formula for calculating the defense)
	int Def_m(float S)
	{
		// Converts raw damage to HP lost as ceil(S × (1 − reduction)), times 0.75 under GodShield.
		// With Def 50 and S 100, this gives 63, or ceil(46.875) = 47 with GodShield.
		float D_C;

		//防禦下降
		if(LowDef)
		{
			D_C = Defensive_Half;
			// LowDef lasts for one hit: it is cleared here and the icon is refreshed.
			LowDef = false;
			BuffRe();
		}
		else 
		{
			D_C = Defensive;
		}

		//神護
		if(GodShield > 0)
		{
			return Mathf.CeilToInt(S * 0.75f * (1f - D_C));
		}
		else 
		{
			return Mathf.CeilToInt(S * (1f - D_C));
		}
	}	

	//【每回合結束時觸發】(Triggered at the end of each round)
	public void Over_T()
	{
		//中毒 - 受到傷害.
		if(Poison >= 1 && !BattelControl.GameOver)
		{
			GameControl.MusicControl.SEPlay("Poisoned");

			// The counter drops before the damage, so Poison 3 causes damage at three round ends.
			Poison -=1;
			GameControl.HP_Pool.Poison(gameObject.transform.position,-Poison_Damege*2);//數值變成兩倍
			HP -= Poison_Damege * 2;
			Anim.Play("Injured",0,0);
			HP = Mathf.Max(HP,0);
			//隱藏魔王 - 不能死亡.
			if(HP <= 0 && Number_Monster == 17) HP = 1;
			BattelControl.M_HPBar.fillAmount = (float)HP / MaxHP;
			BattelControl.M_HPText.text = "" + HP;
				
			// Poison can kill; this takes the same death path as Damage.
			if(HP <= 0)
			{
				Anim.Play("Die",0,0);
				BattelControl.Battel_End(false);
			}
		}
		
		// Silence and Dragon_Fire count down every round whether or not they were set, so they can
		// go below 0; only values above 0 show as active.
		Silence -= 1;
		Dragon_Fire -= 1;

		BuffRe();

		// Returns to B_pos after each round.
		gameObject.transform.position = B_pos;
	}

	//狀態 - 重新設定 - 狀態顯示(State - reset - status display)
	public void BuffRe()
	{
		//防禦下降.
		BattelControl.M_Buff_Img[0].gameObject.SetActive(LowDef);
		//靜默.
		BattelControl.M_Buff_Img[1].gameObject.SetActive(Silence > 0);	
		// Icons and counters are matched by position, so BattelControl needs images 0–7 and texts
		// 0–4 in this status order.
		BattelControl.M_Buff_Txt[0].text = "" + Silence;

		//中毒.
		BattelControl.M_Buff_Img[2].gameObject.SetActive(Poison > 0);
		BattelControl.M_Buff_Txt[1].text = "" + Poison;

		//戰意高昂.
		BattelControl.M_Buff_Img[3].gameObject.SetActive(Fight);

		//殘影.
		BattelControl.M_Buff_Img[4].gameObject.SetActive(Afterimage > 0);
		BattelControl.M_Buff_Txt[2].text = "" + Afterimage;

		//冰凍.
		BattelControl.M_Buff_Img[5].gameObject.SetActive(Freeze);

		//灼燒.
		BattelControl.M_Buff_Img[6].gameObject.SetActive(Dragon_Fire > 0);
		BattelControl.M_Buff_Txt[3].text = "" + Dragon_Fire;

		//神護
		BattelControl.M_Buff_Img[7].gameObject.SetActive(GodShield > 0);
		BattelControl.M_Buff_Txt[4].text = "" + GodShield;
	}
}
