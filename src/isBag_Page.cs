/*
 * Shows the inventory page, with item counts kept in PlayerPrefs under "Gold" and "Prop_N", and
 * lets the player open two of the items. Slot i of Prop shows item number i+1, and that item's
 * texts sit at index i of Prop_Name and Annotation; Display_Value takes the 1-based item number.
 * Choosing item 2 or 7 stores it in OpenNumber and shows the open button. Open_Bag then spends one
 * of that item, applies its effect, redraws every count and asks GameControl to refresh gold.
 * OnEnable and Open_Bag share the same redraw steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBag_Page : MonoBehaviour
{
    /// <summary>
    /// Item number last chosen by Display_Value, either 2 or 7; Open_Bag acts on it. It stays 0
    /// until one is chosen, and then Open_Bag consumes nothing but still plays its sound and
    /// redraws.
    /// </summary>
    private int OpenNumber;
    //----------------------------------------------------------
    public GameControl GameControl;

    public GameObject Mask_GameObj;       //道具文字框

    public isBagOpen m_BagOpen_Post;

    public GameObject Bag_Open;
    //----------------------------------------------------------
    string[] watername = new string[]
    {
    "白色藥水","瑪娜藥水","龍炎藥劑","龜甲藥劑","神樹藥劑","蛇毒藥劑"
    };
    /// <summary>
    /// watername and propname list, in order, the names of items 6 to 11 and items 12 to 17, so
    /// Open_Bag can name a random pick by subtracting 6 or 12 from its number.
    /// </summary>
    string[] propname = new string[]
    {
    "雪球","雷汀格鎖鍊","魔物黏液","巨人骸骨","伊茲娜葉","賢者之石"
    };
    //----------------------------------------------------------
    public isBag_Prop[] Prop = new isBag_Prop[20];
    /// <summary>
    /// Indexed by item number minus 1, so its 20 entries match Prop's 20 slots; item 17 is the
    /// stone that isValue_Page spends as Prop_17.
    /// </summary>
    string[] Prop_Name = new string[]
    {
        "【金幣】\n遊戲的貨幣，可以在商店購買補給道具，遊戲開啟中，每30秒可增加一次金幣，增加量等同冒險層級。",      
        "【冒險背包】\n出門旅行必備的行李，打開可獲得隨機數量金幣、隨機藥水5瓶、隨機道具10個。",      
        "【空瓶子】\n用來裝藥劑的玻璃瓶子，可以使藥水保存期限延長，風味更鮮美。",               
        "【紅色藥水】\n用紅色藥草製成的恢復藥水，戰鬥中使用可恢復約<color=#76A159FF>60</color>點生命值。",        
        "【黃色藥水】\n用黃色藥草製成的恢復藥水，戰鬥中使用可恢復約<color=#76A159FF>150</color>點生命值。",       
        "【白色藥水】\n用白色藥草製成的恢復藥水，戰鬥中使用可恢復約<color=#76A159FF>360</color>點生命值。",      
        "【瑪娜藥水】\n用藍色藥草製成的恢復藥水，能使瑪娜能量恢復<color=#76A159FF>200</color>點。",                
        "【龍炎藥劑】\n穆斯佩海姆火龍的吐息，使用後5回合內，玩家獲得「龍炎」狀態，火球術增加<color=#76A159FF>50%</color>傷害、狂怒之焰增加<color=#76A159FF>70%</color>傷害。",        
        "【龜甲藥劑】\n玄武麟甲熬成的藥劑，使用後的5回合內，玩家獲得「堅盾」狀態，所受到的傷害減半。",            
        "【神樹藥劑】\n伊格德拉希爾的樹液，能恢復少量生命值，並解除「中毒」、「沉默」、「破盾」狀態。",       
        "【蛇毒藥劑】\n巨蛇耶夢加德的毒液，敵人「中毒」時使用可產生爆發傷害，爆發後敵人會解除中毒狀態。",  
        "【雪球】\n製作藥水與施放技能的材料，舞雪姬捏製的雪球，即使放置在烈日下也不會溶化，據說小雪獸喜歡追著投擲中的雪球跑。",       
        "【雷汀格鎖鍊】\n製作藥水的材料，用來束缚魔物的鎖鍊，會聽從施法者指揮進行攻擊，曾經有個女孩擅長使用這種武器。",          
        "【魔物黏液】\n製作藥水的材料，魔物死亡後，從其身上採集的黏液，可提供給巫師做為研究用途。",          
        "【巨人骸骨】\n製作藥水的材料，當初奧丁以巨人身軀建造世界時，部分殘骸遺留至森林變成魔物。",       
        "【伊茲娜葉】\n製作藥水的材料，青春女神伊茲娜的黃金蘋果樹葉子，擁有回春的能力。",          
        "【賢者之石】\n傳說中的神秘物質的部分碎片，其蓄含世界起源的知識與魔法，是<color=#76A159FF>玩家提升角色能力</color>時所需的道具。",   
        "空空","空空","空空"
    };
    /// <summary>
    /// One flavor line per item, with the same indexing as Prop_Name.
    /// </summary>
    private string[] Annotation =new string[]
    {
        "「注意！無法購買『移除廣告』。」",
        "「三個願望一次滿足。」",
        "「葡萄美酒夜光杯，藥劑當用玻璃杯(瓶?)。」",
        "「一邊打架一邊喝東西，是當英雄的基本條件。」\n「移動效率」200%。",
        "「Is it good to drink？」\n「移動效率」170%。",
        "「有些無良商人會在裡頭摻牛奶蒙混。」\n「移動效率」150%。",
        "「使用後可增加補滿瑪娜能量。」",
        "「小心燙口。」\n「移動效率」200%。",
        "「本產品沒有醬油廠商冠名贊助。」\n「移動效率」200%。",
        "「據說也能解除暈眩，但暈眩時會跳過回合...」\n「移動效率」200%。",
        "「這就叫以毒攻毒！」\n「移動效率」100%。",
        "「嚴禁捏實心雪球砸人！」",
        "「你好啊大哥哥，真沒想到你可以到四樓來呢！」",
        "「我需要網址，為了研究用途。」",
        "「用來熬湯底的最佳食材。」",
        "「請勿用來包檳榔。」",
        "「據說完整的賢者之石正藏在人面獅身地道下。」",
        "空空","空空","空空"
    };

    private void OnEnable()
    {
        //------------------------------------------------------
        m_BagOpen_Post.gameObject.SetActive(false);
        //------------------------------------------------------
        Mask_GameObj.transform.localPosition = new Vector3(0, -100, 0);
        Prop[0].Display_Quantity(PlayerPrefs.GetInt("Gold"));//進入第一次呼叫金幣，是因為看起來比較自然
        //------------------------------------------------------
        for (int i = 1; i < Prop.Length; i++)
        {
            if (Prop[i] != null)
            {
                // Item i+1 is hidden when its stored count is zero or less, while gold in slot 0
                // always stays visible.
                Prop[i].gameObject.SetActive(PlayerPrefs.GetInt("Prop_" + (i + 1)) > 0);
                Prop[i].Display_Quantity(PlayerPrefs.GetInt("Prop_" + (i + 1)));
            }
        }
        //------------------------------------------------------
    }

    public void Display_Value(int x)//對應的道具說明書內容
    {
        // Only the travel bag (2) and item 7 can be opened; any other choice hides the open button
        // but leaves the previous OpenNumber in place.
        if (x == 2 || x == 7)
        {
            OpenNumber = x;
            Bag_Open.gameObject.SetActive(true);
        }
        else
        {
            Bag_Open.gameObject.SetActive(false);
        }

        // x is 1-based, so x = 1 shows the gold texts from index 0 together with the icon
        // Material/Prop_1.
        GameControl.isCommentary("道具說明", Prop_Name[x-1], Annotation[x-1], "Material/Prop_" + x);        
    }

    public void Open_Bag()
    {
        switch (OpenNumber)
        {
            case 2:
                //------------------------------------------
                m_BagOpen_Post.gameObject.SetActive(false);
                // Spends one bag, then grants 299 to 999 gold, because the int overload of
                // Random.Range excludes its upper bound.
                PlayerPrefs.SetInt("Prop_2", PlayerPrefs.GetInt("Prop_2") - 1);
                int GetGold = Random.Range(299, 1000);
                PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + GetGold);
                //------------------------------------------
                int WaterNumber = Random.Range(6, 12);
                // WaterNumber is 6 to 11 and five of that potion are added; for example, 8 raises
                // Prop_8 and is named by watername[2].
                PlayerPrefs.SetInt("Prop_" + WaterNumber, (PlayerPrefs.GetInt("Prop_" + WaterNumber) + 5));
                //------------------------------------------
                int PropNumber = Random.Range(12, 18);
                // PropNumber is 12 to 17 and ten of that material are added; 17 is the stone that
                // isValue_Page spends on upgrades.
                PlayerPrefs.SetInt("Prop_" + PropNumber, (PlayerPrefs.GetInt("Prop_" + PropNumber) + 10));
                //------------------------------------------
                m_BagOpen_Post.GetOpen(GetGold, "獲得 5 瓶" + watername[WaterNumber - 6], "獲得 10 個" + propname[PropNumber - 12]);
                m_BagOpen_Post.gameObject.SetActive(true);
                //------------------------------------------
                break;
            case 7:
                //------------------------------------------
                PlayerPrefs.SetInt("Prop_7", PlayerPrefs.GetInt("Prop_7") - 1);
                // Item 7 is consumed here, and its effect is left to the mana timer's ManaAdd.
                GameControl.ManaTime.ManaAdd();
                break;
        }
        //------------------------------------------------------
        GameControl.MusicControl.SEPlay("Buy");
        //------------------------------------------------------
        Mask_GameObj.transform.localPosition = new Vector3(0, -100, 0);
        // Same redraw as OnEnable, so the counts changed above show at once and any item that ran
        // out disappears.
        Prop[0].Display_Quantity(PlayerPrefs.GetInt("Gold"));
        //------------------------------------------------------
        for (int i = 1; i < Prop.Length; i++)
        {
            if (Prop[i] != null)
            {
                Prop[i].gameObject.SetActive(PlayerPrefs.GetInt("Prop_" + (i + 1)) > 0);
                Prop[i].Display_Quantity(PlayerPrefs.GetInt("Prop_" + (i + 1)));
            }
        }
        //------------------------------------------------------
        GameControl.Refresh_Gold();
        //------------------------------------------------------
    }
}
