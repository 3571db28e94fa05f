/*
 * Builds a two-choice kana quiz. TopicBasis draws which button holds the right answer, stores that
 * in Topic.isCode, and picks one of 60 fixed character triples. isQuiz then writes the prompt and
 * the two option labels through the _08_Topic reference. Topic is assigned in _08_Topic.Awake, so
 * it must run before any question is asked.
 */
using UnityEngine;

using UnityEngine.UI; //引用介面

public class _10_QuestionBank2 : MonoBehaviour
{
    //--// 題目腳本 //--//
    [HideInInspector]
    public _08_Topic Topic;

    //--// 答案數字 //--//
    [HideInInspector]
    public int Answers; //答案比對

    //亂數產生Topic，下面配對，要將 Topic.isCode 先亂數//
    public void TopicBasis(int Question)
    {
        // Random.Range with int bounds excludes the upper bound, so the code is 0 or 1.
        int m_isCode = Random.Range(0, 2);
        // Stored before the labels are written, so Topic.isCode always matches this question's
        // layout.
        Topic.isCode = m_isCode;

        // Each case gives the prompt character, the correct answer and one wrong answer, and many
        // come in pairs that swap roles; cases 37 and 50 carry the same triple, so that question
        // comes up 2 times in 60.
        switch (Random.Range(0, 60))
        {
            case 0: isQuiz(Question, m_isCode, "ネ", "ね", "れ"); break;
            case 1: isQuiz(Question, m_isCode, "レ", "れ", "ね"); break;

            case 2: isQuiz(Question, m_isCode, "し", "シ", "ツ"); break;
            case 3: isQuiz(Question, m_isCode, "つ", "ツ", "シ"); break;

            case 4: isQuiz(Question, m_isCode, "そ", "ソ", "ン"); break;
            case 5: isQuiz(Question, m_isCode, "ん", "ン", "ソ"); break;

            case 6: isQuiz(Question, m_isCode, "ル", "る", "ろ"); break;
            case 7: isQuiz(Question, m_isCode, "ロ", "ろ", "る"); break;

            case 8: isQuiz(Question, m_isCode, "メ", "め", "ぬ"); break;
            case 9: isQuiz(Question, m_isCode, "ヌ", "ぬ", "め"); break;

            case 10: isQuiz(Question, m_isCode, "よ", "ヨ", "ユ"); break;
            case 11: isQuiz(Question, m_isCode, "ゆ", "ユ", "ヨ"); break;

            case 12: isQuiz(Question, m_isCode, "わ", "ワ", "ヲ"); break;
            case 13: isQuiz(Question, m_isCode, "を", "ヲ", "ワ"); break;

            case 14: isQuiz(Question, m_isCode, "ろ", "ロ", "こ"); break;

            case 15: isQuiz(Question, m_isCode, "サ", "さ", "ち"); break;
            case 16: isQuiz(Question, m_isCode, "チ", "ち", "さ"); break;

            case 17: isQuiz(Question, m_isCode, "オ", "お", "わ"); break;
            case 18: isQuiz(Question, m_isCode, "ワ", "わ", "お"); break;

            case 19: isQuiz(Question, m_isCode, "ク", "く", "へ"); break;
            case 20: isQuiz(Question, m_isCode, "キ", "き", "も"); break;

            case 21: isQuiz(Question, m_isCode, "ア", "あ", "お"); break;
            case 22: isQuiz(Question, m_isCode, "オ", "お", "あ"); break;

            case 23: isQuiz(Question, m_isCode, "ハ", "は", "ほ"); break;
            case 24: isQuiz(Question, m_isCode, "ホ", "ほ", "は"); break;

            case 25: isQuiz(Question, m_isCode, "ま", "マ", "フ"); break;
            case 26: isQuiz(Question, m_isCode, "め", "メ", "ヌ"); break;
            case 27: isQuiz(Question, m_isCode, "ぬ", "ヌ", "メ"); break;
            case 28: isQuiz(Question, m_isCode, "ア", "あ", "め"); break;

            case 29: isQuiz(Question, m_isCode, "イ", "い", "り"); break;
            case 30: isQuiz(Question, m_isCode, "ゆ", "ユ", "コ"); break;
            case 31: isQuiz(Question, m_isCode, "こ", "コ", "ユ"); break;

            case 32: isQuiz(Question, m_isCode, "ら", "ラ", "フ"); break;
            case 33: isQuiz(Question, m_isCode, "ふ", "フ", "ラ"); break;

            case 34: isQuiz(Question, m_isCode, "タ", "た", "に"); break;
            case 35: isQuiz(Question, m_isCode, "ケ", "け", "り"); break;

            case 36: isQuiz(Question, m_isCode, "み", "ミ", "二"); break;
            case 37: isQuiz(Question, m_isCode, "う", "ウ", "ワ"); break;
            case 38: isQuiz(Question, m_isCode, "わ", "ワ", "ウ"); break;

            case 39: isQuiz(Question, m_isCode, "す", "ス", "ヌ"); break;
            case 40: isQuiz(Question, m_isCode, "ち", "チ", "ナ"); break;
            case 41: isQuiz(Question, m_isCode, "い", "イ", "ナ"); break;
            case 42: isQuiz(Question, m_isCode, "さ", "サ", "や"); break;
            case 43: isQuiz(Question, m_isCode, "と", "ト", "レ"); break;
            case 44: isQuiz(Question, m_isCode, "は", "ハ", "へ"); break;
            case 45: isQuiz(Question, m_isCode, "む", "ム", "マ"); break;
            case 46: isQuiz(Question, m_isCode, "ま", "マ", "ム"); break;
            case 47: isQuiz(Question, m_isCode, "な", "ナ", "メ"); break;
            case 48: isQuiz(Question, m_isCode, "め", "メ", "ナ"); break;
            case 49: isQuiz(Question, m_isCode, "テ", "て", "と"); break;
            case 50: isQuiz(Question, m_isCode, "う", "ウ", "ワ"); break;
            case 51: isQuiz(Question, m_isCode, "シ", "し", "く"); break;
            case 52: isQuiz(Question, m_isCode, "ラ", "ら", "ち"); break;
            case 53: isQuiz(Question, m_isCode, "チ", "ち", "ら"); break;
            case 54: isQuiz(Question, m_isCode, "イ", "い", "こ"); break;
            case 55: isQuiz(Question, m_isCode, "マ", "ま", "も"); break;
            case 56: isQuiz(Question, m_isCode, "エ", "え", "そ"); break;
            case 57: isQuiz(Question, m_isCode, "た", "タ", "ク"); break;
            case 58: isQuiz(Question, m_isCode, "く", "ク", "タ"); break;
            case 59: isQuiz(Question, m_isCode, "け", "ケ", "テ"); break;
        }
    }

    /// <summary>
    /// Question is the 1-based number from _08_Topic, so 3 is the last of the three and gets its
    /// own heading; only the first two option buttons are written, matching the two-button layout
    /// _08_Topic sets for this bank.
    /// </summary>
    public void isQuiz(int Question, int isAns_Btn, string m_topic, string A_Ans, string B_Ans)
    {

        //--//　出題方式　--//
        if (Question == 3)
        {
            // The size and color tags only render as formatting if rich text is enabled on the
            // Text component.
            Topic.isTest_Topic.text = "<size=20>最後一題</size>" + "\n選出「<size=20><color=#51FFB7FF>" + m_topic + "</color></size>」相對假名？";
        }
        else
        {
            Topic.isTest_Topic.text = "<size=20>第 " + Question + " 題</size>" + "\n選出「<size=20><color=#51FFB7FF>" + m_topic + "</color></size>」相對假名？";
        }

        //--//　選項配置　--//
        Text A = Topic.isTest_Option[0].AnsEnter_Text; //選項A
        Text B = Topic.isTest_Option[1].AnsEnter_Text; //選項B

        // Example: with isAns_Btn 1, button A shows the wrong answer and button B the correct one,
        // so isCode 1 points at the button whose Button_Code is 1.
        if (isAns_Btn == 0) //選項A為正確
        {
            A.text = A_Ans;
            B.text = B_Ans;
        }

        else //選項B為正確
        {
            A.text = B_Ans;
            B.text = A_Ans;
        }
    }
}
