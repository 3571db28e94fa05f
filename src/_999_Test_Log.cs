/*
 * Copies saved PlayerPrefs values into public fields so they can be viewed in the inspector, and
 * provides Test_New to overwrite the save with new-game values. The fields are read once in Start
 * and never written back, so changes from the inspector or from Test_New do not show in them until
 * Start runs again.
 */
using UnityEngine;



public class _999_Test_Log : MonoBehaviour {

    [Header("【購買移除廣告】")]
    public int VIP;

    [Header("【購買贊助禮包】")]
    public int Donate_30;
    public int Donate_120;
    public int Donate_300;

    [Header("【語言類別】")]
    public int Language;

    [Header("【持有金幣】")]
    public int Gold;

    [Header("【關卡進度】")]
    public int Lv;

    [Header("【魔法師素質】")]
    public int P1_ATK;
    public int P1_DEF;
    public int P1_AGI;
    public int P1_LUK;

    [Header("【劍士素質】")]
    public int P2_ATK;
    public int P2_DEF;
    public int P2_AGI;
    public int P2_LUK;

    [Header("【弓箭手素質】")]
    public int P3_ATK;
    public int P3_DEF;
    public int P3_AGI;
    public int P3_LUK;

    [Header("【語音、音樂、音效】")]
    public float m_Voice;
    public float m_Music;
    public float m_SE;

    [Header("【空空、背包、空瓶】")]
    public int Prop_2;
    public int Prop_3;

    [Header("【紅、黃、白、藍色藥水】")]
    public int Prop_4;
    public int Prop_5;
    public int Prop_6;
    public int Prop_7;

    [Header("【龍炎、龜甲、神樹、蛇毒】")]
    public int Prop_8;
    public int Prop_9;
    public int Prop_10;
    public int Prop_11;

    [Header("【雪、鍊、黏、骨、葉】")]
    public int Prop_12;
    public int Prop_13;
    public int Prop_14;
    public int Prop_15;
    public int Prop_16;

    [Header("【賢者之石】")]
    public int Prop_17;

    [Header("【升級天賦技能的答對數】")]
    public int Correct;

    [Header("【8個天賦技能】")]
    public int Talent1_Lv;
    public int Talent2_Lv;
    public int Talent3_Lv;
    public int Talent4_Lv;
    public int Talent5_Lv;
    public int Talent6_Lv;
    public int Talent7_Lv;
    public int Talent8_Lv;

    [Header("【戰鬥累積星星】")]
    public int Star;

    [Header("【Boss剩餘生命比例】")]
    public int BossHP_Lave;





    /// <summary>
    /// Empty; all reading happens in Start, after every object's Awake has run.
    /// </summary>
    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
        // A key that was never saved reads as 0, PlayerPrefs' default, so an empty save shows all
        // zeros.
        VIP = PlayerPrefs.GetInt("VIP");

        Donate_30 = PlayerPrefs.GetInt("Donate_30");
        Donate_120 = PlayerPrefs.GetInt("Donate_120");
        Donate_300 = PlayerPrefs.GetInt("Donate_300");

        // Field names and key names differ here and there (Language reads Player_Language,
        // BossHP_Lave reads BossHP), so the key string is what must match the other scripts.
        Language = PlayerPrefs.GetInt("Player_Language");

        Gold = PlayerPrefs.GetInt("Gold");

        Lv = PlayerPrefs.GetInt("Lv");

        P1_ATK = PlayerPrefs.GetInt("Player1_ATK");
        P1_DEF = PlayerPrefs.GetInt("Player1_DEF");
        P1_AGI = PlayerPrefs.GetInt("Player1_AGI");
        P1_LUK = PlayerPrefs.GetInt("Player1_LUK");

        P2_ATK = PlayerPrefs.GetInt("Player2_ATK");
        P2_DEF = PlayerPrefs.GetInt("Player2_DEF");
        P2_AGI = PlayerPrefs.GetInt("Player2_AGI");
        P2_LUK = PlayerPrefs.GetInt("Player2_LUK");

        P3_ATK = PlayerPrefs.GetInt("Player3_ATK");
        P3_DEF = PlayerPrefs.GetInt("Player3_DEF");
        P3_AGI = PlayerPrefs.GetInt("Player3_AGI");
        P3_LUK = PlayerPrefs.GetInt("Player3_LUK");

        // Volumes are float keys; Test_New sets each one to 1.
        m_Voice = PlayerPrefs.GetFloat("Voice_Value");
        m_Music = PlayerPrefs.GetFloat("Music_Value");
        m_SE = PlayerPrefs.GetFloat("SE_Value");

        Prop_2 = PlayerPrefs.GetInt("Prop_2");
        Prop_3 = PlayerPrefs.GetInt("Prop_3");
        Prop_4 = PlayerPrefs.GetInt("Prop_4");
        Prop_5 = PlayerPrefs.GetInt("Prop_5");
        Prop_6 = PlayerPrefs.GetInt("Prop_6");
        Prop_7 = PlayerPrefs.GetInt("Prop_7");
        Prop_8 = PlayerPrefs.GetInt("Prop_8");
        Prop_9 = PlayerPrefs.GetInt("Prop_9");
        Prop_10 = PlayerPrefs.GetInt("Prop_10");
        Prop_11 = PlayerPrefs.GetInt("Prop_11");
        Prop_12 = PlayerPrefs.GetInt("Prop_12");
        Prop_13 = PlayerPrefs.GetInt("Prop_13");
        Prop_14 = PlayerPrefs.GetInt("Prop_14");
        Prop_15 = PlayerPrefs.GetInt("Prop_15");
        Prop_16 = PlayerPrefs.GetInt("Prop_16");
        Prop_17 = PlayerPrefs.GetInt("Prop_17");

        // Reset to 0 by Test_New, along with Star.
        Correct = PlayerPrefs.GetInt("Correct");

        Talent1_Lv = PlayerPrefs.GetInt("Talent1_Lv");
        Talent2_Lv = PlayerPrefs.GetInt("Talent2_Lv");
        Talent3_Lv = PlayerPrefs.GetInt("Talent3_Lv");
        Talent4_Lv = PlayerPrefs.GetInt("Talent4_Lv");
        Talent5_Lv = PlayerPrefs.GetInt("Talent5_Lv");
        Talent6_Lv = PlayerPrefs.GetInt("Talent6_Lv");
        Talent7_Lv = PlayerPrefs.GetInt("Talent7_Lv");
        Talent8_Lv = PlayerPrefs.GetInt("Talent8_Lv");

        Star = PlayerPrefs.GetInt("Star");

        BossHP_Lave = PlayerPrefs.GetInt("BossHP");





    }


    /// <summary>
    /// Writes a new-game save. It does not touch Donate_30, Donate_120, Donate_300 or DifficultLV,
    /// so those keep their earlier values. PlayerPrefs.Save is not called here, and Unity writes
    /// PlayerPrefs to disk on a normal application quit.
    /// </summary>
    public void Test_New()
    {
        PlayerPrefs.SetInt("VIP", 0);

        PlayerPrefs.SetInt("Player_Language", 0);

        PlayerPrefs.SetInt("Gold", 800);

        // Lv 1 makes _08_Topic read index 0 of its range tables (5 on both easy and hard) and
        // leaves any WordLock with a threshold above 1 in place.
        PlayerPrefs.SetInt("Lv", 1);
        PlayerPrefs.SetInt("Star", 0);

        PlayerPrefs.SetFloat("Voice_Value", 1f);
        PlayerPrefs.SetFloat("Music_Value", 1f);
        PlayerPrefs.SetFloat("SE_Value", 1f);

        PlayerPrefs.SetInt("Prop_2", 0);
        PlayerPrefs.SetInt("Prop_3", 0);
        // A new save starts with 10 of Prop_4, 5 of Prop_5 and 20 of Prop_17; every other prop
        // count is 0.
        PlayerPrefs.SetInt("Prop_4", 10);
        PlayerPrefs.SetInt("Prop_5", 5);
        PlayerPrefs.SetInt("Prop_6", 0);
        PlayerPrefs.SetInt("Prop_7", 0);
        PlayerPrefs.SetInt("Prop_8", 0);
        PlayerPrefs.SetInt("Prop_9", 0);
        PlayerPrefs.SetInt("Prop_10", 0);
        PlayerPrefs.SetInt("Prop_11", 0);
        PlayerPrefs.SetInt("Prop_12", 0);
        PlayerPrefs.SetInt("Prop_13", 0);
        PlayerPrefs.SetInt("Prop_14", 0);
        PlayerPrefs.SetInt("Prop_15", 0);
        PlayerPrefs.SetInt("Prop_16", 0);
        PlayerPrefs.SetInt("Prop_17", 20);

        PlayerPrefs.SetInt("Correct", 0);

        // Talent levels start at 1, not 0.
        PlayerPrefs.SetInt("Talent1_Lv", 1);
        PlayerPrefs.SetInt("Talent2_Lv", 1);
        PlayerPrefs.SetInt("Talent3_Lv", 1);
        PlayerPrefs.SetInt("Talent4_Lv", 1);
        PlayerPrefs.SetInt("Talent5_Lv", 1);
        PlayerPrefs.SetInt("Talent6_Lv", 1);
        PlayerPrefs.SetInt("Talent7_Lv", 1);
        PlayerPrefs.SetInt("Talent8_Lv", 1);

        // Each of the three characters starts with stats that add up to 19, for example 7 + 4 + 3
        // + 5 for Player1.
        PlayerPrefs.SetInt("Player1_ATK", 7);
        PlayerPrefs.SetInt("Player1_DEF", 4);
        PlayerPrefs.SetInt("Player1_AGI", 3);
        PlayerPrefs.SetInt("Player1_LUK", 5);

        PlayerPrefs.SetInt("Player2_ATK", 5);
        PlayerPrefs.SetInt("Player2_DEF", 7);
        PlayerPrefs.SetInt("Player2_AGI", 4);
        PlayerPrefs.SetInt("Player2_LUK", 3);

        PlayerPrefs.SetInt("Player3_ATK", 4);
        PlayerPrefs.SetInt("Player3_DEF", 4);
        PlayerPrefs.SetInt("Player3_AGI", 7);
        PlayerPrefs.SetInt("Player3_LUK", 4);

        // BossHP starts at 100, and Start reads it back into BossHP_Lave.
        PlayerPrefs.SetInt("BossHP", 100);
    }



}
