/*
 * Shows one of five characters at a time: art, localized intro and skill names, four stats, the
 * point cost of raising each stat and the figures from isValue_Computer. Characters 1 to 3 store
 * their stats in PlayerPrefs. Characters 4 and 5 derive theirs from the ATK values of the first
 * three and cannot be raised. Routine_Work runs on enable and on each switch, and Display_Value
 * must fill the ATK to LUK fields before the cost, button and figure steps read them. Raising a
 * stat spends Prop_17, the same count the inventory page shows for item 17.
 */
using UnityEngine;
using UnityEngine.UI;

public class isValue_Page : MonoBehaviour
{
    //----------------------------------------------------------
    public GameControl GameControl;
    //----------------------------------------------------------
    public GameObject Updata_Ring;
    //----------------------------------------------------------
    private _04_MusicControl MusicControl;
    private _99_Language Language;
    private isValue_Computer Value_Computer;
    /// <summary>
    /// Read once in Awake and used as the offset inside each character's block of six entries in
    /// the _99_Language arrays.
    /// </summary>
    private int Language_Type;
    //----------------------------------------------------------
    [Header("【移動速度】")]
    public Text Speed_Text;
    //----------------------------------------------------------
    [Header("【暴擊率】")]
    public Text Cri_Text;
    //----------------------------------------------------------
    [Header("【傷減免】")]
    public Text Defensive_Text;
    //----------------------------------------------------------
    [Header("【攻擊力】")]
    public Text Attack_Text;
    //----------------------------------------------------------
    [Header("【剩餘點數】")]
    public Text Remaining;
    //----------------------------------------------------------
    private int ATK;
    /// <summary>
    /// Together with ATK, these hold the stats of the shown character and are refilled by
    /// Display_Value; UpgradeAbility saves them plus one, so they must be current for
    /// Player_Number.
    /// </summary>
    private int DEF;
    private int AGI;
    private int LUK;
    //----------------------------------------------------------
    private int ATK_Demand;
    /// <summary>
    /// Point costs, each the rounded-up square root of the matching stat. Calculation_Demand sets
    /// them and Btn_Re_Value reads them.
    /// </summary>
    private int DEF_Demand;
    private int AGI_Demand;
    private int LUK_Demand;
    //----------------------------------------------------------
    [Header("【角色大圖與技能圖】")]
    //----------------------------------------------------------
    public Image Character_img;
    //----------------------------------------------------------
    [Header("【當前顯示角色】")]
    private int Player_Number;
    //----------------------------------------------------------
    [Header("【角色切換頁】")]
    public Text PageOOO;
    //----------------------------------------------------------
    [Header("【角色屬性】")]
    public Text[] Character_Value = new Text[5];
    //----------------------------------------------------------
    [Header("【需求點數】")]
    public Text[] Character_Demand = new Text[4];
    //----------------------------------------------------------
    public Image[] Skill_img = new Image[4];
    //----------------------------------------------------------
    [Header("【四個加點數按鈕】")]
    public Button[] AddBtn = new Button[4];
    //----------------------------------------------------------
    [Header("【角色介紹&技能名稱】")]
    public Text[] Skill_Name = new Text[5];
    //----------------------------------------------------------
    private string[] OOO = new string[]
    {
        "●○○○○","○●○○○","○○●○○","○○○●○","○○○○●",
    };

    private void Awake()
    {

        Language_Type = PlayerPrefs.GetInt("Player_Language");
        // Each Awake starts on character 1, and Exchange keeps the number within 1 to 5.
        Player_Number = 1;
        //----------------------------------------------------------
        MusicControl = GameControl.GetComponent<_04_MusicControl>();
        Language = GameControl.GetComponent<_99_Language>();
        // isValue_Computer is taken from this same GameObject, so both components must sit on it.
        Value_Computer = gameObject.GetComponent<isValue_Computer>();
        //----------------------------------------------------------
        Updata_Ring.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        Routine_Work();
    }

    public void Exchange(int x)//角色切換
    {

        // The wrap handles only 0 and 6, so x is expected to be 1 or -1. For example, -1 from
        // character 1 gives 0, which becomes 5.
        Player_Number += x;
        if (Player_Number == 0)
        {
            Player_Number = 5;
        }
        if (Player_Number == 6)
        {
            Player_Number = 1;
        }
        MusicControl.SEPlay("Touch");//音效
      
        PageOOO.text = string.Empty + OOO[Player_Number - 1];

        // Restarts the page animation from its first frame on layer 0 on each switch.
        gameObject.GetComponent<Animator>().Play("Value_Page", 0, 0);

        Routine_Work();

    }

    /// <summary>
    /// Full redraw for the current Player_Number. UpgradeAbility repeats every step except the
    /// sprite one, since the character does not change there.
    /// </summary>
    private void Routine_Work()
    {
        ReCharacter_Sprite();
        Display_Value();
        Calculation_Demand();
        Btn_Re_Value();
        Power_Calculation();
    }

    private void ReCharacter_Sprite()
    {
        //角色圖片
        
        Sprite characterSprite = Resources.Load<Sprite>("Image/Character/Character" + (Player_Number));
        Character_img.sprite = characterSprite;

        //技能一、二、三圖片
        for (int i = 0; i < 4; i++)
        {

            // Skill sprites are numbered character * 10 + slot, so character 2 loads Skill20 to
            // Skill23.
            Sprite skillSprite = Resources.Load<Sprite>("Image/Skill/Skill" + (Player_Number * 10 + i));
            Skill_img[i].sprite = skillSprite;

        }
        //角色敘述與技能名
        int Number = (Player_Number - 1) * 6 + Language_Type;
        // Each character owns six entries per array and Language_Type picks one of them; for
        // example, character 3 with Language_Type 1 reads index 13.
        Skill_Name[0].text = string.Empty + Language.Introduction_Hero[Number];
        Skill_Name[1].text = "普通攻擊";
        Skill_Name[2].text = string.Empty + Language.Skill_1_Name[Number];
        Skill_Name[3].text = string.Empty + Language.Skill_2_Name[Number];
        Skill_Name[4].text = string.Empty + Language.Skill_3_Name[Number];
    }

    private void Display_Value()
    {
        switch (Player_Number)
        {
            case 1:
            case 2:
            case 3:
                // Characters 1 to 3 read their four stored stats directly, for example from the
                // key Player2_DEF.
                ATK = PlayerPrefs.GetInt("Player" + Player_Number + "_ATK");
                DEF = PlayerPrefs.GetInt("Player" + Player_Number + "_DEF");
                AGI = PlayerPrefs.GetInt("Player" + Player_Number + "_AGI");
                LUK = PlayerPrefs.GetInt("Player" + Player_Number + "_LUK");
                Character_Value[1].text = string.Empty + ATK;
                Character_Value[2].text = string.Empty + DEF;
                Character_Value[3].text = string.Empty + AGI;
                Character_Value[4].text = string.Empty + LUK;
                break;
            case 4:
                // Character 4's stats come from the other characters' ATK keys only. For example,
                // Player1_ATK 10 and Player2_ATK 20 give ATK = 4 + ceil(30 * 0.43 = 12.9) = 17.
                ATK = 4 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player1_ATK") + PlayerPrefs.GetInt("Player2_ATK")) * 0.43f);
                DEF = 2 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player1_ATK") + PlayerPrefs.GetInt("Player3_ATK")) * 0.41f);
                AGI = 5 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player2_ATK") + PlayerPrefs.GetInt("Player3_ATK")) * 0.45f);
                LUK = 5 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player2_ATK") + PlayerPrefs.GetInt("Player3_ATK")) * 0.42f);
                Character_Value[1].text = ATK + "<size=15>跟隨成長</size>";
                Character_Value[2].text = DEF + "<size=15>跟隨成長</size>";
                Character_Value[3].text = AGI + "<size=15>跟隨成長</size>";
                Character_Value[4].text = LUK + "<size=15>跟隨成長</size>";
                break;
            case 5:
                // Character 5 uses the same scheme with other pairs and weights.
                ATK = 4 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player2_ATK") + PlayerPrefs.GetInt("Player3_ATK")) * 0.42f);
                DEF = 6 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player2_ATK") + PlayerPrefs.GetInt("Player3_ATK")) * 0.45f);
                AGI = 4 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player1_ATK") + PlayerPrefs.GetInt("Player3_ATK")) * 0.41f);
                LUK = 3 + Mathf.CeilToInt((PlayerPrefs.GetInt("Player1_ATK") + PlayerPrefs.GetInt("Player2_ATK")) * 0.43f);
                Character_Value[1].text = ATK + "<size=15>跟隨成長</size>";
                Character_Value[2].text = DEF + "<size=15>跟隨成長</size>";
                Character_Value[3].text = AGI + "<size=15>跟隨成長</size>";
                Character_Value[4].text = LUK + "<size=15>跟隨成長</size>";
                break;
        }
    }

    private void Calculation_Demand()
    {
        // The cost to raise a stat is the rounded-up square root of its value: 9 costs 3, 10 costs
        // 4 and 0 costs 0.
        ATK_Demand = Mathf.CeilToInt(Mathf.Sqrt(ATK));
        DEF_Demand = Mathf.CeilToInt(Mathf.Sqrt(DEF));
        AGI_Demand = Mathf.CeilToInt(Mathf.Sqrt(AGI));
        LUK_Demand = Mathf.CeilToInt(Mathf.Sqrt(LUK));
        Character_Demand[0].text = string.Empty + ATK_Demand;
        Character_Demand[1].text = string.Empty + DEF_Demand;
        Character_Demand[2].text = string.Empty + AGI_Demand;
        Character_Demand[3].text = string.Empty + LUK_Demand;
    }

    private void Btn_Re_Value()
    {
        Remaining.text = "剩餘    " + PlayerPrefs.GetInt("Prop_17");
        // A button is usable only when there are enough Prop_17 points for that stat's cost, the
        // stat is below 150 and the character is 1 to 3, since 4 and 5 are derived.
        AddBtn[0].interactable = PlayerPrefs.GetInt("Prop_17") >= ATK_Demand && ATK < 150 && Player_Number < 4;
        AddBtn[1].interactable = PlayerPrefs.GetInt("Prop_17") >= DEF_Demand && DEF < 150 && Player_Number < 4;
        AddBtn[2].interactable = PlayerPrefs.GetInt("Prop_17") >= AGI_Demand && AGI < 150 && Player_Number < 4;
        AddBtn[3].interactable = PlayerPrefs.GetInt("Prop_17") >= LUK_Demand && LUK < 150 && Player_Number < 4;
    }

    private void Power_Calculation()
    {

        // These figures use the stat fields as just read; DEF and CRI come back as percents and
        // are shown with one decimal.
        Character_Value[0].text = "生命    " + Value_Computer.isPlayerHP(Player_Number, DEF, AGI, LUK);
        Attack_Text.text = "傷害    " + Value_Computer.isPlayerATK(Player_Number, ATK, AGI, LUK);
        Defensive_Text.text = "減傷    " + Value_Computer.isPlayerDEF(Player_Number, DEF, LUK).ToString("0.0") + "%";
        Cri_Text.text = "暴擊    " + Value_Computer.isPlayerCRI(Player_Number, ATK, LUK).ToString("0.0") + "%";
        Speed_Text.text = "速度    " + Value_Computer.isPlayerSpeed(Player_Number, AGI);
    }

    public void UpgradeAbility(int x)
    {
        // x from 1 to 4 picks ATK, DEF, AGI or LUK and buttons 0 to 3; any other value saves
        // nothing but still redraws.
        switch (x)
        {
            case 1:
                // UpdataRing charges the cost from the current value before the stat is raised,
                // which matches the cost the button checked. For example, ATK 10 costs 4 points
                // and becomes 11.
                UpdataRing(0, ATK);
                //----------------------------------
                PlayerPrefs.SetInt("Player" + Player_Number + "_ATK", ATK + 1);
                break;
            case 2:
                UpdataRing(1, DEF);
                //----------------------------------
                PlayerPrefs.SetInt("Player" + Player_Number + "_DEF", DEF + 1);
                break;
            case 3:
                UpdataRing(2, AGI);
                //----------------------------------
                PlayerPrefs.SetInt("Player" + Player_Number + "_AGI", AGI + 1);
                break;
            case 4:
                UpdataRing(3, LUK);
                //----------------------------------
                PlayerPrefs.SetInt("Player" + Player_Number + "_LUK", LUK + 1);
                break;
        }

        // Redraws without reloading sprites, because the character has not changed; the raised
        // stat may also raise the next cost.
        Display_Value();
        Calculation_Demand();
        Btn_Re_Value();
        Power_Calculation();

    }

    public void UpdataRing(int x,int y)
    {
        // Deactivating first makes the ring go through disable and enable again even when it is
        // already showing, after it moves to the pressed button.
        Updata_Ring.gameObject.SetActive(false);
        Updata_Ring.transform.position = AddBtn[x].transform.position;
        Updata_Ring.gameObject.SetActive(true);
        MusicControl.SEPlay("Updata");//音效
        // Uses the same formula as Calculation_Demand, so the points removed from Prop_17 equal
        // the cost shown next to the button.
        int Add_Number = Mathf.CeilToInt(Mathf.Sqrt(y));
        PlayerPrefs.SetInt("Prop_17", (PlayerPrefs.GetInt("Prop_17") - Add_Number));

    }

    public void IntroductionHero()
    {
        // Restores the intro text using the same index as ReCharacter_Sprite; for example,
        // character 2 with Language_Type 0 reads entry 6.
        Skill_Name[0].text = string.Empty + Language.Introduction_Hero[((Player_Number - 1) * 6) + Language_Type];

    }
    /// <summary>
    /// Skill_Index = 0 picks the hero's normal attack; 1 to 3 picks a skill. Title and content sit
    /// in adjacent entries, so each block of 6 holds a title at Language_Type and its content one
    /// entry later.
    /// </summary>
    public void Display_Value(int Skill_Index)
    {
        int hero = Player_Number;
        string title = string.Empty;
        string content = string.Empty;

        // The normal attack is looked up by character in Skill_0_Description, while each skill
        // uses one array per character indexed by the skill.
        if (Skill_Index == 0)
        {
            title = Language.Skill_0_Description[((hero - 1) * 6) + Language_Type];
            content = Language.Skill_0_Description[((hero - 1) * 6) + 1 + Language_Type];
        }
        else
        {
            // A character number outside 1 to 5 leaves both title and content empty.
            switch (hero)
            {
                case 1:
                    // For example, Skill_Index 3 with Language_Type 0 reads the title at 12 and
                    // the content at 13.
                    title = Language.Skill_1_Description[((Skill_Index - 1) * 6) + Language_Type];
                    content = Language.Skill_1_Description[((Skill_Index - 1) * 6) + 1 + Language_Type];
                    break;
                case 2:
                    title = Language.Skill_2_Description[((Skill_Index - 1) * 6) + Language_Type];
                    content = Language.Skill_2_Description[((Skill_Index - 1) * 6) + 1 + Language_Type];
                    break;
                case 3:
                    title = Language.Skill_3_Description[((Skill_Index - 1) * 6) + Language_Type];
                    content = Language.Skill_3_Description[((Skill_Index - 1) * 6) + 1 + Language_Type];
                    break;
                case 4:
                    title = Language.Skill_4_Description[((Skill_Index - 1) * 6) + Language_Type];
                    content = Language.Skill_4_Description[((Skill_Index - 1) * 6) + 1 + Language_Type];
                    break;
                case 5:
                    title = Language.Skill_5_Description[((Skill_Index - 1) * 6) + Language_Type];
                    content = Language.Skill_5_Description[((Skill_Index - 1) * 6) + 1 + Language_Type];
                    break;
            }
        }

        // Icon path uses the same hero * 10 + Skill_Index numbering as the skill images.
        GameControl.isCommentary( "技能說明",title, content, "skill/skill"+((hero * 10) + Skill_Index));

    }

}
