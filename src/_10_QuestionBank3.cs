/*
 * Builds a three-choice kana row quiz. TopicBasis picks three distinct rows out of the eight start
 * offsets in TopicBegine and uses the first kana of row A as the prompt. It then draws one entry 1
 * to 4 places past the start of each row as the answers, taking all four from either Hiragana or
 * Katakana. isQuiz rotates the answers so the correct one sits on the button named by
 * Topic.isCode.
 */
using UnityEngine;

using UnityEngine.UI; //引用介面

public class _10_QuestionBank3 : MonoBehaviour
{
    //--// 控制腳本 //--//
    public GoJyuOn GoJyuOn;

    //--// 題目腳本 //--//
    [HideInInspector]
    public _08_Topic Topic;

    //--// 答案數字 //--//
    [HideInInspector]
    public int Answers; //答案比對

    //--// 假名輸入 //---//

    private int Row_A;
    private int Row_B;
    private int Row_C;

    //亂數產生Topic，下面配對，要將 Topic.isCode 先亂數//

    int[] TopicBegine = { 0, 5, 10, 15, 20, 25, 30, 38};

    public void TopicBasis(int Question)
    {
        int m_isCode = Random.Range(0, 3);
        Topic.isCode = m_isCode;

        Row_A = Random.Range(0, 8); //10行音
        Row_B = 0;
        Row_C = 0;

        int Kana_Set = Random.Range(0, 2); //事前決定日文位置

        do
        {
            // Redrawn until it differs from Row_A; each draw succeeds with chance 7/8, and Row_C's
            // loop succeeds with chance 6/8.
            Row_B = Random.Range(0, 8);
        } while (Row_B == Row_A); //不相等

        do
        {
            Row_C = Random.Range(0, 8);
        } while (Row_C == Row_A || Row_C == Row_B); //不相等

        if(Kana_Set == 0) //平假名
        {
            // Example: Row_A 2 gives start index 10, so the prompt is entry 10 and the correct
            // answer is one of entries 11 to 14.
            isQuiz(Question, m_isCode, GoJyuOn.Hiragana[TopicBegine[Row_A]], GoJyuOn.Hiragana[TopicBegine[Row_A] + Random.Range(1, 5)], GoJyuOn.Hiragana[TopicBegine[Row_B] + Random.Range(1, 5)], GoJyuOn.Hiragana[TopicBegine[Row_C] + Random.Range(1, 5)]);
        }

        else //片假名
        {
            isQuiz(Question, m_isCode, GoJyuOn.Katakana[TopicBegine[Row_A]], GoJyuOn.Katakana[TopicBegine[Row_A] + Random.Range(1, 5)], GoJyuOn.Katakana[TopicBegine[Row_B] + Random.Range(1, 5)], GoJyuOn.Katakana[TopicBegine[Row_C] + Random.Range(1, 5)]);
        }

    }

    public void isQuiz(int Question, int isAns_Btn, string m_topic, string A_Ans, string B_Ans, string C_Ans)
    {

        //--//　出題方式　--//
        if (Question == 3)
        {
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n選出「<size=20><color=#51FFB7FF>" + m_topic + "</color></size>」行音的假名？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n選出「<size=20><color=#51FFB7FF>" + m_topic + "</color></size>」行音的假名？";
        }

        //--//　選項配置　--//
        Text A = Topic.isTest_Option[0].AnsEnter_Text; //選項A
        Text B = Topic.isTest_Option[1].AnsEnter_Text; //選項B
        Text C = Topic.isTest_Option[2].AnsEnter_Text; //選項C


        // The correct answer, A_Ans, lands on button 0, 1 or 2 for codes 0, 1 and 2, and the other
        // two keep their cyclic order.
        switch (isAns_Btn)
        {
            case 0: //選項ＡＢＣ
                A.text = A_Ans;
                B.text = B_Ans;
                C.text = C_Ans;
                break;

            case 1: //選項ＢＣＡ
                A.text = C_Ans;
                B.text = A_Ans;
                C.text = B_Ans;
                break;

            case 2: //選項ＣＡＢ
                A.text = B_Ans;
                B.text = C_Ans;
                C.text = A_Ans;
                break;
        }
    }
}
