/*
 * Rolls and records a monster's drop. isGold, isWater and isProp each roll when isDouble is false
 * and keep the result in the First_ fields. A later call with isDouble true reports twice those
 * kept amounts without rolling again. Save_this then adds the kept amounts to PlayerPrefs, keyed
 * by the second column of isTable. The six item fields are row indices into isTable, so they must
 * lie in 0–15.
 */
using UnityEngine;

public class _05_Treasure : MonoBehaviour
{
    /// <summary>
    /// Water and prop fields below select rows of isTable by index.
    /// </summary>
    [Header("掉落藥水 -普通 -普通 -珍貴")]
    public int NormalWater_1;
    public int NormalWater_2;
    public int WinningWater;
    [Header("掉落道具 -普通 -普通 -珍貴")]
    public int NormalProp_1;
    public int NormalProp_2;
    public int WinningProp;

    [Header("紀錄第一次獲得的東西")]
    [HideInInspector] public int First_Gold;
    [HideInInspector] public int First_Water;
    [HideInInspector] public int First_Water_Quantity;
    [HideInInspector] public int First_Prop;
    [HideInInspector] public int First_Prop_Quantity;

    [Header("數量機率")]
    int[] Probability_Water_1 = new int[5]{1,1,1,2,2};
    /// <summary>
    /// Quantities are drawn uniformly by index, so repeats set the odds. Probability_Water_1 gives
    /// 1 with 3/5 and 2 with 2/5; this one gives 1 with 3/4 and 2 with 1/4.
    /// </summary>
    int[] Probability_Water_2 = new int[4]{1,1,1,2};
    /// <summary>
    /// Gives 1 with 4/7, 2 with 2/7 and 3 with 1/7; the next table has the same odds as
    /// Probability_Water_1.
    /// </summary>
    int[] Probability_Prop_1 = new int[7]{1,1,1,1,2,2,3};
    int[] Probability_Prop_2 = new int[5]{1,1,1,2,2};

    /// <summary>
    /// Each row holds a display name followed by the PlayerPrefs key that Save_this adds to.
    /// </summary>
    [Header("道具表")]
    string[][] isTable = new string[16][]
    {
        new string[]{"冒險背包","Prop_2"},
        new string[]{"空瓶子","Prop_3"},
        new string[]{"紅色藥水","Prop_4"},
        new string[]{"黃色藥水","Prop_5"},
        new string[]{"白色藥水","Prop_6"},
        new string[]{"瑪娜藥水","Prop_7"},

        new string[]{"龍炎藥劑","Prop_8"},
        new string[]{"龜甲藥劑","Prop_9"},
        new string[]{"神樹藥劑","Prop_10"},
        new string[]{"蛇毒藥劑","Prop_11"},

        new string[]{"雪球","Prop_12"},
        new string[]{"雷汀格鎖鍊","Prop_13"},
        new string[]{"魔物黏液","Prop_14"},
        new string[]{"巨人骸骨","Prop_15"},
        new string[]{"伊茲娜葉","Prop_16"},
        new string[]{"賢者之石","Prop_17"}
    };

    //【金幣】
    public int isGold(bool isDouble,bool MVP)
    {
        // Integer Random.Range excludes its upper bound, while the float version includes it. At
        // Lv 0, R is a whole number from 20 to 41; each Lv raises the upper bound by 3 and adds
        // 19–25.1 more.
        float R = Random.Range(20, 42 + PlayerPrefs.GetInt("Lv") * 3) + PlayerPrefs.GetInt("Lv") * Random.Range(19f, 25.1f);
        // An MVP multiplies R by (ceil(BossHP × 0.1) − 3) + 0.3 × Lv; BossHP 50 with Lv 10 gives 2
        // + 3 = 5.
        if(MVP){R *= (Mathf.CeilToInt(PlayerPrefs.GetInt("BossHP") * 0.1f) - 3) + PlayerPrefs.GetInt("Lv") * 0.3f;}

        if(isDouble)
        {
            // Returns twice the last rolled amount without rolling again or changing First_Gold.
            return First_Gold*2;
        }
        else
        {
            // The talent adds 2% per level, so level 9 gives 1.18; level 10 is set to 1.25 rather
            // than 1.20.
            float Tp =  1f + PlayerPrefs.GetInt("Talent6_Lv") * 0.02f;//天賦6 - 找寶石
            if(PlayerPrefs.GetInt("Talent6_Lv") == 10){Tp = 1.25f;}//滿等級
            int g = Mathf.CeilToInt(Tp * R);
            First_Gold = g;
            return g;
        }
    }
    
    //【藥水】
    public string isWater(bool isDouble)
    {
        if(isDouble)
        {
            // Text is rebuilt from the last roll; before any roll First_Water is 0, matches no
            // case, and the result is empty.
            string Can = string.Empty;
            switch(First_Water)
            {
                case 1: case 2: case 3: case 4:
                   Can = isTable[NormalWater_1][0] + " " + First_Water_Quantity*2 + " 瓶 (2倍)";
                break;
                case 5: case 6: case 7:
                   Can = isTable[NormalWater_2][0] + " " + First_Water_Quantity*2 + " 瓶 (2倍)";
                break;
                case 8: 
                   // The rare bottle always reports 2 when doubled, since a single roll gives
                   // exactly 1.
                   Can = "<color=#FFED5AFF>" + isTable[WinningWater][0] + " 2 瓶 (2倍)</color>";
                break;
            }
            return Can;
        }
        else 
        {
            // Rolls 1–8: 1–4 pick NormalWater_1 (1/2), 5–7 pick NormalWater_2 (3/8), and 8 picks
            // WinningWater (1/8) with a fixed single bottle.
            First_Water = Random.Range(1,8+1);
            string Can = string.Empty;
            switch(First_Water)
            {
                case 1: case 2: case 3: case 4:
                    First_Water_Quantity = Probability_Water_1[Random.Range(0,Probability_Water_1.Length)];
                    Can = isTable[NormalWater_1][0] + " " + First_Water_Quantity + " 瓶";
                break;
                case 5: case 6: case 7:
                    First_Water_Quantity = Probability_Water_2[Random.Range(0,Probability_Water_2.Length)];
                    Can = isTable[NormalWater_2][0] + " " + First_Water_Quantity + " 瓶";
                break;
                case 8: 
                    Can = "<color=#FFED5AFF>" + isTable[WinningWater][0] + " 1 瓶</color>";
                break;
            }
            return Can;
        }
    }

    //【技能道具】
    public string isProp(bool isDouble)
    {
        if(isDouble)
        {
            string Prop = string.Empty;
            switch(First_Prop)
            {
                case 1: case 2: case 3:
                   Prop = isTable[NormalProp_1][0] + " " + First_Prop_Quantity*2 + " 個 (2倍)";
                break;
                case 4: case 5: case 6:
                    Prop = isTable[NormalProp_2][0] + " " + First_Prop_Quantity*2 + " 個 (2倍)";
                break;
                case 7: 
                    Prop = "<color=#FFED5AFF>" + isTable[WinningProp][0] + " 2 個 (2倍)</color>";
                break;
            }
            return Prop;
        }
        else 
        {
            // Rolls 1–7: 1–3 pick NormalProp_1 (3/7), 4–6 pick NormalProp_2 (3/7), and 7 picks
            // WinningProp (1/7) with a fixed single item.
            First_Prop = Random.Range(1,7+1);
            string Prop = string.Empty;
            switch(First_Prop)
            {
                case 1: case 2: case 3:
                    First_Prop_Quantity = Probability_Prop_1[Random.Range(0,Probability_Prop_1.Length)];
                    Prop = isTable[NormalProp_1][0] + " " + First_Prop_Quantity + " 個";
                break;
                case 4: case 5: case 6:
                    First_Prop_Quantity = Probability_Prop_2[Random.Range(0,Probability_Prop_2.Length)];
                    Prop = isTable[NormalProp_2][0] + " " + First_Prop_Quantity + " 個";
                break;
                case 7: 
                    Prop = "<color=#FFED5AFF>" + isTable[WinningProp][0] + " 1 個</color>";
                break;
            }
            return Prop;
        }
    }

    //【存檔】
    public void Save_this()
    {
        //【金幣】
        PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold") + First_Gold);
        // Gold adds the single rolled amount kept in First_Gold.
        print("獲得 " + First_Gold + " 金幣");
        
        //【藥水】
        switch(First_Water)
        {
            // Each branch adds the kept quantity under that row's key, and the rare item always
            // adds 1; if First_Water is still 0, no water is saved.
            case 1: case 2: case 3: case 4: //一級藥水
                PlayerPrefs.SetInt(isTable[NormalWater_1][1], PlayerPrefs.GetInt(isTable[NormalWater_1][1]) + First_Water_Quantity);
                print("獲得 " + isTable[NormalWater_1][0]  + " " + First_Water_Quantity +" 瓶");
            break;

            case 5: case 6: case 7: //二級藥水
                PlayerPrefs.SetInt(isTable[NormalWater_2][1], PlayerPrefs.GetInt(isTable[NormalWater_2][1]) + First_Water_Quantity);
                print("獲得 " + isTable[NormalWater_2][0]  + " " + First_Water_Quantity +" 瓶");
            break;

            case 8: //珍貴藥水
                PlayerPrefs.SetInt(isTable[WinningWater][1], PlayerPrefs.GetInt(isTable[WinningWater][1]) + 1);            
                print("獲得 " + isTable[WinningWater][0] + " 1 瓶");
            break;
        }

        //【技能道具】
        switch(First_Prop)
        {
            // Props follow the same rule, keyed by First_Prop.
            case 1: case 2: case 3: //一級道具
                PlayerPrefs.SetInt(isTable[NormalProp_1][1], PlayerPrefs.GetInt(isTable[NormalProp_1][1]) + First_Prop_Quantity);
                print("獲得 " + isTable[NormalProp_1][0]  + " " + First_Prop_Quantity +" 個");
            break;

            case 4: case 5: case 6: //二級道具
                PlayerPrefs.SetInt(isTable[NormalProp_2][1], PlayerPrefs.GetInt(isTable[NormalProp_2][1]) + First_Prop_Quantity);
                print("獲得 " + isTable[NormalProp_2][0]  + " " + First_Prop_Quantity +" 個");
            break;

            case 7: //三級道具
                PlayerPrefs.SetInt(isTable[WinningProp][1], PlayerPrefs.GetInt(isTable[WinningProp][1]) + 1);            
                print("獲得 " + isTable[WinningProp][0]+ " 1 個");
            break;
        }
    }
}
