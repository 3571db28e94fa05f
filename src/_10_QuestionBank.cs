/*
 * Builds one multiple-choice kana question. TopicBasis picks a random answer index and correct
 * button, narrows the distractor range to the band around that index, then uses the hero number to
 * choose a question type at random. Each question method writes the prompt into
 * Topic.isTest_Topic, fills the three option texts from one array with distinct wrong answers, and
 * then overwrites the chosen button with the right one. isAns stays set after the call, so
 * m_RePlay can play the matching sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class _10_QuestionBank : MonoBehaviour
{
    //題庫
    public GoJyuOn isGoJyuOn;

    //隨機範圍
    private int TopicMin = 0, TopicMax = 0;
    /// <summary>
    /// Index of the current answer, set by TopicBasis and read again by m_RePlay.
    /// </summary>
    [HideInInspector] public int isAns;

    //UI
    [HideInInspector] public _08_Topic Topic;
    [HideInInspector] public int Answers;

    //題目規則
    public void TopicBasis(int Hero, int Question, int Ans)
    {
        // Integer Random.Range excludes the upper bound, so isAns lies in 0 to Ans-1. Ans must not
        // exceed the length of any of the three arrays.
        isAns = Random.Range(0, Ans);

        //正確按鈕
        int isAns_Btn = Random.Range(0, 3);
        // Random.Range(0, 3) gives 0, 1 or 2, one value per option button. Storing it in
        // Topic.isCode lets a clicked button's Button_Code be judged correct.
        Topic.isCode = isAns_Btn;

        //題目難度
        if (isAns < 46)
        {
            // The bands keep distractors near the answer. Index 0-45 draws from [0, 46), 46-71
            // draws from [46, 72), and 72 upward draws from [71, Ans). The first two upper bounds
            // are capped at Ans, so draws never index past the answer pool. For example, Ans 60
            // and isAns 50 give Min 46 and Max 60, so draws fall in 46 to 59.
            TopicMin = 0;
            TopicMax = Mathf.Min(46, Ans);
            print("範圍0~46");
        }
        else if (isAns > 45 && isAns < 72)
        {
            TopicMin = 46;
            TopicMax = Mathf.Min(72, Ans);
            print("範圍46~71");
        }
        else if (isAns > 70)
        {
            // An isAns of 71 is caught by the previous branch, so this band only receives 72 and
            // above, yet its draws still start at 71.
            TopicMin = 71;
            TopicMax = Ans;
            print("範圍71~104");
        }

        //Hero1~4皆可使用
        switch (Hero)
        {

            // Hero 1 asks a kana-to-kana conversion, hiragana to katakana or the reverse, with
            // even odds.
            case 1:

                //清音READ問題
                int Judge_H01 = Random.Range(0, 2);

                if (Judge_H01 == 0)
                {
                    QandA_H01(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                else
                {
                    QandA_K01(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                break;

            // Heroes 2 and 4 share one rule. Random.Range(0, 4) yields 0 to 3, choosing with equal
            // odds among romaji-to-katakana, romaji-to-hiragana, hiragana-to-romaji and
            // katakana-to-romaji.
            case 2: case 4:

                //讀識耗問題
                int Judge_H02 = Random.Range(0, 4);
                if (Judge_H02 == 0)
                {
                    QandB_H01(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                else if(Judge_H02 == 1)
                {
                    QandB_K01(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                else if (Judge_H02 == 2)
                {
                    QandB_RH01(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                else if(Judge_H02 == 3)
                {
                    QandB_RK01(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                break;

            // Hero 3 gets listening questions answered in hiragana or katakana with even odds. Any
            // other Hero value sets no question text or options.
            case 3:

                //聆聽問題
                int Judge_H03 = Random.Range(0, 2);

                if (Judge_H03 == 0)
                {
                    QandC_LH(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                else
                {
                    QandC_LK(Question, TopicMin, TopicMax, isAns, isAns_Btn);
                }
                break;

        }

    }

    //Hero1 出題規則
    public void QandA_H01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        //顯示題目
        if(Question == 3)
        {
            // Question 3 is labelled as the last question instead of by number. The hiragana at
            // isAns is shown enlarged and coloured, and the player must pick its katakana.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                      "哪個是「"+ "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Hiragana[isAns] + "</color></size>"
                                      + "」的片假名？";
        }
        else
        {
            // Every other Question value, including 0 or values above 3, is printed as the
            // question number.
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "哪個是「"+ "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Hiragana[isAns] +"</color></size>"
                                      + "」的片假名？";
        }

		//Entere設置
		Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        // The three option labels are taken by fixed position 0 to 2, matching the values
        // isAns_Btn can take.
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // Distractors come from Katakana within [Min, Max) and are redrawn until their text
        // differs from the answer. These loops end only once three different non-answer texts are
        // found, so the band must hold that many.
        do { Button_Text1.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Katakana[isAns]);

        // The second option must also differ from the first, and the third from both, so all three
        // labels are distinct.
        do { Button_Text2.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Katakana[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Katakana[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        // The answer then overwrites whichever distractor sits at isAns_Btn. With isAns_Btn 2, for
        // example, the third option's distractor is replaced, leaving two wrong choices plus the
        // right one, still all distinct because no distractor matched the answer.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Katakana[isAns];

    }

    //Hero1 出題規則
    public void QandA_K01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {
        //顯示題目
        if (Question == 3)
        {
            // This mirrors QandA_H01: the katakana at isAns is the prompt and its hiragana form is
            // the correct choice.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                      "哪個是「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Katakana[isAns] + "</color></size>"
                                      + "」的平假名？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "哪個是「"+ "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Katakana[isAns] + "</color></size>"
                                      + "」的平假名？";
        }

		//Entere設置
		Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // Distractors are drawn from Hiragana in the same band, with the same distinctness checks.
        do { Button_Text1.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Hiragana[isAns]);

        do { Button_Text2.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Hiragana[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Hiragana[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        // Writing the answer last guarantees the correct button holds the right hiragana, whatever
        // the draw put there.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Hiragana[isAns];

    }

    //Hero2/4 出題規則
    public void QandB_H01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {

        //顯示題目
        if (Question == 3)
        {
            // Shows the romaji at isAns and asks for its katakana, so Romaji must line up with
            // Katakana by index.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                "羅馬音「" + "<size=20><color=#51FFB7FF>"
                                + isGoJyuOn.Romaji[isAns] + "</color></size>"
                                + "」的片假名是？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "羅馬音「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Romaji[isAns] + "</color></size>"
                                      + "」的片假名是？";
        }

        //Entere設置
        Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // The choices are katakana, not romaji, so the band and checks match QandA_H01.
        do { Button_Text1.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Katakana[isAns]);

        do { Button_Text2.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Katakana[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Katakana[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        // Topic.isCode was set to isAns_Btn before this call, so the button given the answer here
        // is the one judged correct.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Katakana[isAns];

    }

    //Hero2/4 出題規則
    public void QandB_K01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {

        //顯示題目
        if (Question == 3)
        {
            // Same romaji prompt as QandB_H01, but the expected answer is the hiragana at isAns.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                "羅馬音「" + "<size=20><color=#51FFB7FF>"
                                + isGoJyuOn.Romaji[isAns] + "</color></size>"
                                + "」的平假名是？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "羅馬音「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Romaji[isAns] + "</color></size>"
                                      + "」的平假名是？";
        }

		//Entere設置
		Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // Comparison is by displayed text, so two indices holding the same string count as one
        // choice and are never both shown.
        do { Button_Text1.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Hiragana[isAns]);

        do { Button_Text2.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Hiragana[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Hiragana[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        // The hiragana answer replaces one distractor on the randomly chosen button.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Hiragana[isAns];

    }

    //Hero2/4 出題規則
    public void QandB_RH01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {

        //顯示題目
        if (Question == 3)
        {
            // Reverse direction: the hiragana is shown and the player picks its romaji spelling.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                      "平假名「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Hiragana[isAns] + "</color></size>"
                                      + "」讀音怎麼拼？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "平假名「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Hiragana[isAns] + "</color></size>"
                                      + "」讀音怎麼拼？";
        }

        //Entere設置
        Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // Options come from Romaji in [Min, Max). Because duplicates are rejected by text,
        // identical spellings inside the band shrink the pool of usable distractors.
        do { Button_Text1.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Romaji[isAns]);

        do { Button_Text2.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Romaji[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Romaji[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        // The romaji at isAns becomes the correct option on button isAns_Btn.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Romaji[isAns];
    }

    //Hero2/4 出題規則
    public void QandB_RK01(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {

        //顯示題目
        if (Question == 3)
        {
            // Katakana prompt with romaji options; apart from the prompt array it matches
            // QandB_RH01.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                      "片假名「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Katakana[isAns] + "</color></size>"
                                      + "」讀音怎麼拼？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "片假名「" + "<size=20><color=#51FFB7FF>"
                                      + isGoJyuOn.Katakana[isAns] + "</color></size>"
                                      + "」讀音怎麼拼？";
        }

        //Entere設置
        Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // Distractors are romaji from the band, redrawn until distinct from the answer and from
        // the earlier options.
        do { Button_Text1.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Romaji[isAns]);

        do { Button_Text2.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Romaji[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Romaji[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Romaji[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Romaji[isAns];
    }

    //Hero3 出題規則
    public void QandC_LH(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {

        //顯示題目
        if (Question == 3)
        {
            // Listening question: the prompt holds no kana, so the sound for isAns is the only
            // cue, and m_RePlay plays that clip.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                      "這個發音是哪個平假名？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "這個發音是哪個平假名？";
        }

        //Entere設置
        Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // The hiragana choices are entries from the same index band as the answer.
        do { Button_Text1.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Hiragana[isAns]);

        do { Button_Text2.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Hiragana[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Hiragana[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Hiragana[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        // The hiragana for isAns goes on the correct button.
        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Hiragana[isAns];
    }

    //Hero3 出題規則
    public void QandC_LK(int Question, int Min, int Max, int isAns, int isAns_Btn)
    {

        //顯示題目
        if (Question == 3)
        {
            // Same listening prompt as QandC_LH, answered in katakana instead.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n" +
                                      "這個發音是哪個片假名？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n" +
                                      "這個發音是哪個片假名？";
        }

        //Entere設置
        Text Button_Text1 = Topic.isTest_Option[0].AnsEnter_Text;
        Text Button_Text2 = Topic.isTest_Option[1].AnsEnter_Text;
        Text Button_Text3 = Topic.isTest_Option[2].AnsEnter_Text;

        // Katakana distractors come from the band, with the same distinctness rules.
        do { Button_Text1.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text1.text == isGoJyuOn.Katakana[isAns]);

        do { Button_Text2.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text2.text == isGoJyuOn.Katakana[isAns] || Button_Text2.text == Button_Text1.text);

        do { Button_Text3.text = isGoJyuOn.Katakana[Random.Range(Min, Max)]; }
        while (Button_Text3.text == isGoJyuOn.Katakana[isAns] || Button_Text3.text == Button_Text1.text || Button_Text3.text == Button_Text2.text);

        Topic.isTest_Option[isAns_Btn].AnsEnter_Text.text = isGoJyuOn.Katakana[isAns];
    }

    //重播發音
    public void m_RePlay()
    {
        //重新撥音
        if(Topic.BattelControl.m_Player.isFight_Hero.Number_Player == 3)
        {
            // Only a fighting hero with Number_Player 3 gets a replay. The clip path is 1-based,
            // so isAns 0 plays GoJyuOn/1 and isAns 45 plays GoJyuOn/46.
            Topic.MusicControl.VocalsPlay("GoJyuOn/" + (isAns + 1));
            print("重播!");
        }
    }

}
