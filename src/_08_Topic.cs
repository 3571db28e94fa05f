/*
 * Runs the three-question quiz before a skill attack. isTestAwake lays out the answer buttons for
 * the current hero and starts question 1, each later isTestBegins call starts the next question,
 * and the call after the third launches the attack. For each question, Test_begins has one of
 * three banks, chosen by hero number, write the prompt, resets the timer, plays the fill
 * animation, and only then sets isStart so FixedUpdate counts down.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI; //引用介面

public class _08_Topic : MonoBehaviour
{
    private Animator Anim; //動畫器

    //--// 控制戰鬥腳本 //--//

    [Header("【戰鬥管理腳本】")]
    public _04_MusicControl MusicControl; //哼唱器
    public _07_BattelControl BattelControl; //戰鬥器
    public _11_Scoreboard Scoreboard; //分數板
    [HideInInspector]
    public _10_QuestionBank QuestionBank; //叔父：霛酮（日）題庫
    [HideInInspector]
    public _10_QuestionBank2 QuestionBank2; //雪姬：日式假名題庫
    [HideInInspector]
    public _10_QuestionBank3 QuestionBank3; //女王：行音題庫

    //--// 答題計時 //--//

    [Header("【時間條相關】")]
    public bool isStart; //答題開始：計時停止
    [HideInInspector]
    public float isTime; //答題倒數計時
    public Image Time_Img; //計時圖片：增進表現
    public Text Time_Text; //於計時器下方顯示文字
    public int TimeMax; //計時時間：輕鬆、一般、困難

    //--// 題目與三個選項 //--//

    [Header("【題目與三個選項】")]
    public Text isTest_Topic; //顯示選擇

    //--// 題目、答案與顯示選項 //--//

    [Header("【答案】")]
    public int Reciprocal; //每個題目倒數值：第兩題給主角
    /// <summary>
    /// Stays at 3; together with Reciprocal it turns the remaining count into the 1-based question
    /// number passed to Test_begins.
    /// </summary>
    private int ReciprocalMax; //第兩題之後，如果薮功才不等於0，代表自己發滾，此時數值等於3
    /// <summary>
    /// QuestionBank2 and QuestionBank3 set this to the index of the button holding the correct
    /// answer, the same numbering as Button_Code.
    /// </summary>
    public int isCode; //亂數取得答案代號

    //--// 集氣 //--//

    [Header("【答題時會集氣】")]
    public GameObject Reply; //得到回合時取回滝爭值

    //--// 倒數值 //--//

    [Header("【技能代碼】")]
    [HideInInspector]
    public int isSkill_Number; //主角所使用之技能面板

    public GameObject[] isTest_Father = new GameObject[3];//測驗位置【左中右】
    public _09_AnsEnter[] isTest_Option = new _09_AnsEnter[3]; //選項按鈕

    //--//

    [Header("【目前關卡影響的題目範圍】")]
    int[] TopicRange_Easy = { 5, 5, 10, 10, 15, 15, 20, 20, 25, 25, 30, 30, 35, 35, 38, 38, 43, 43, 46, 46, 51, 56, 61, 66, 71, 71, 104, 104, 104, 104 }; //取得都變困難
    /// <summary>
    /// Both tables are indexed by Lv - 1, so Lv must be 1 to 30; the hard table reaches 104 at Lv
    /// 16, the easy one at Lv 27.
    /// </summary>
    int[] TopicRange_Hard = { 5, 10, 15, 20, 25, 30, 35, 38, 43, 46, 51, 56, 61, 66, 71, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104, 104 }; //取得都變困難

    //--//

    void Awake()
    {
        //抓取腳本
        Anim = gameObject.GetComponent<Animator>();
        // Scoreboard and all three banks are fetched from this same GameObject, replacing any
        // inspector value, and each bank gets a back reference so it can write the prompt and
        // option labels.
        Scoreboard = gameObject.GetComponent<_11_Scoreboard>();
        QuestionBank = gameObject.GetComponent<_10_QuestionBank>();
        QuestionBank2 = gameObject.GetComponent<_10_QuestionBank2>();
        QuestionBank3 = gameObject.GetComponent<_10_QuestionBank3>();

        //把題目腳本
        QuestionBank.Topic = gameObject.GetComponent<_08_Topic>();
        QuestionBank2.Topic = gameObject.GetComponent<_08_Topic>();
        QuestionBank3.Topic = gameObject.GetComponent<_08_Topic>();

        for (int x = 0; x < 3; x++)
        {
            isTest_Option[x].ABC();
            isTest_Option[x].Topic = gameObject.GetComponent<_08_Topic>();
            isTest_Option[x].Button_Code = x;
        }


        //計時控制//
        switch(PlayerPrefs.GetInt("DifficultLV"))
        {
            case 1:
                TimeMax = 15; break;
            case 2:
                TimeMax = 10; break;
            case 3:
                TimeMax = 7; break;
        }
    }

    void FixedUpdate()
    {
        if (isStart)
        {
            if (isTime <= 0) //時間小於０
            {
                Time_Text.text = "剩餘 0.00 秒";
                Time_Img.fillAmount = 0f;
            }

            else
            {
                // Inside FixedUpdate, Time.deltaTime is the fixed step, so the count falls by game
                // seconds.
                isTime -= 1 * Time.deltaTime;
                ReTime();
            }
        }
    }

    /// <summary>
    /// Example: with TimeMax 10 and isTime 2.5, the bar is a quarter full and the label reads 2.50.
    /// </summary>
    public void ReTime() //刷新數值
    {
        Time_Img.fillAmount = isTime / TimeMax;
        Time_Text.text = "剩餘 " + isTime.ToString("0.00") + " 秒";
    }

    //題目：題目主腳本
    public void isTestAwake(int Skill_Number, int Damage) //題庫
    {
        isSkill_Number = Skill_Number; //取得技能面板編號
        
        // Hero 5 gets two buttons at ±90 with the third hidden; every other hero gets three
        // buttons at 130, 0 and -130, and the third is re-enabled because an earlier hero-5 quiz
        // hides it.
        if (BattelControl.m_Player.isFight_Hero.Number_Player == 5)
        {
            Reciprocal = 3;
            ReciprocalMax = 3;
            isTest_Father[0].transform.localPosition = new Vector3(90, -35, 0);
            isTest_Father[1].transform.localPosition = new Vector3(-90, -35, 0);
            isTest_Father[2].gameObject.SetActive(false);

            print("雪姬的測驗!");
        }
        else if (BattelControl.m_Player.isFight_Hero.Number_Player == 4)
        {
            Reciprocal = 3;
            ReciprocalMax = 3;
            isTest_Father[0].transform.localPosition = new Vector3(130, -35, 0);
            isTest_Father[1].transform.localPosition = new Vector3(0, -35, 0);
            isTest_Father[2].transform.localPosition = new Vector3(-130, -35, 0);
            isTest_Father[2].gameObject.SetActive(true);
            print("蜂后的測驗!");
        }
        else
        {
            Reciprocal = 3; //初始值
            ReciprocalMax = 3; //玩家會得到節奏第二個滝爭值
        
         //答案初始值

            isTest_Father[0].transform.localPosition = new Vector3(130, -35, 0);
            isTest_Father[1].transform.localPosition = new Vector3(0, -35, 0);
            isTest_Father[2].transform.localPosition = new Vector3(-130, -35, 0);
            isTest_Father[2].gameObject.SetActive(true);
        }

        Scoreboard.ReScore(Damage); //最高集氣值 = ２００ 幾格

        isTestBegins(); //開始測驗

        // Gives the scoreboard this MusicControl only when it has none, before Opening0 runs.
        if(Scoreboard.MusicControl == null)
        {
            Scoreboard.MusicControl = MusicControl;
        }

        Scoreboard.Opening0(); //開場進場

        Reply.gameObject.SetActive(true); //顯示回合得到節奏值
    }

    public void isTestBegins()
    {
        // Reciprocal counts the questions left. Trace: 3 gives question 1 (3 + 1 - 3), 2 gives
        // question 2, 1 gives question 3, and the call at 0 hides Reply and attacks.
        if (Reciprocal >= 1)
        {
            Anim.Play("Topic_01", 0, 0);

            for (int x = 0; x < 3; x++)
            {
                isTest_Option[x].isBtn.interactable = true;
            }

            StartCoroutine(Test_begins(ReciprocalMax + 1 - Reciprocal)); //執行進度條動畫、計時
            Reciprocal--; //倒數值：測驗３題
        }
        else
        {
            Reply.gameObject.SetActive(false);

            // The scoreboard value becomes a multiplier; for example, New_Atk 150 gives 1.5.
            BattelControl.Option_2_SkillAttack(isSkill_Number, Scoreboard.New_Atk * 0.01f);
        }
    }

    IEnumerator Test_begins(int Number)
    {
        // Hero 5 uses the two-choice bank, hero 4 the three-choice row bank, and any other hero
        // the main bank with a value picked by difficulty and level.
        int Hero = BattelControl.m_Player.isFight_Hero.Number_Player;

        if (Hero == 5)
        {
            QuestionBank2.TopicBasis(Number); //第Ｘ題目
        }

        else if (Hero == 4) //如果女王
        {
            QuestionBank3.TopicBasis(Number); //第Ｘ題目
        }

        else
        {
            //出題裡面隨機抓取答題範圍
            switch (PlayerPrefs.GetInt("DifficultLV"))
            {
                case 1:
                    QuestionBank.TopicBasis(Hero, Number, TopicRange_Easy[PlayerPrefs.GetInt("Lv") - 1]);
                    break;
                case 2:
                    QuestionBank.TopicBasis(Hero, Number, TopicRange_Hard[PlayerPrefs.GetInt("Lv") - 1]);
                    break;
                case 3:
                    QuestionBank.TopicBasis(Hero, Number, 104);
                    break;
            }
        }


        isStart = false; //關閉計時器

        switch (PlayerPrefs.GetInt("DifficultLV"))
        {
            case 1:
                Time_Text.text = "剩餘 15.00 秒";
                isTime = 15f; //倒數回復開始
                break;
            case 2:
                Time_Text.text = "剩餘 10.00 秒";
                isTime = 10f;
                break;
            case 3:
                Time_Text.text = "剩餘 7.00 秒";
                isTime = 7f;
                break;
        }
        Time_Img.fillAmount = 0f; //計時起始為０％

        // Hero 3 also hears a clip named from QuestionBank.isAns + 1, played once before and once
        // after the fill animation.
        yield return new WaitForSeconds(0.5f);

        if(Hero == 3)
        {
            MusicControl.VocalsPlay("GoJyuOn/" + (QuestionBank.isAns + 1));
        }
        
        yield return new WaitForSeconds(0.5f);

        //進度條動畫//
        for(int x = 1; x < 40; x++)
        {
            // 39 steps of 0.025 reach 0.975, then the bar is set to exactly 1; each step waits at
            // least 0.01 s.
            Time_Img.fillAmount = x * 0.025f; //填充圖片
             yield return new WaitForSeconds(0.01f);
        }
        Time_Img.fillAmount = 1; //填充圖片
        yield return new WaitForSeconds(0.2f);

        if (Hero == 3)
        {
            MusicControl.VocalsPlay("GoJyuOn/" + (QuestionBank.isAns + 1));
        }

        yield return new WaitForSeconds(0.2f);

        print("開始作答!!"); //計數方可開始
        // The countdown starts at least about 1.79 s (0.5 + 0.5 + 0.39 + 0.2 + 0.2) after the
        // question is written.
        isStart = true; //計時器開始
    }
}
