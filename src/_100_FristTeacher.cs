/*
 * Plays an intro dialogue that runs only once. On the first run it shows the first line, each left
 * click moves on one line, and after the last line the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class _100_FristTeacher : MonoBehaviour
{
    private int TalkNumber;

    public Text Talk_Text;
    string[] Talk = new string[7]
    {
        "歡迎來到試煉森林，新夥伴初次見面，我是新手魔法師亞莉亞！",
        "從今天開始你就與我，以及隊友萊諾、夏佐在這片森林中訓練日語50音囉！",
        "相信你應該很聰明，而且討厭冗長的新手教學對吧！",
        "所以工作室很貼心地幫我們跳過教學喔！\n(明明是偷懶...)",
        "但是右上的系統視窗裡，也有準備基本的教學書~",
        "如果有不懂的地方也可以到那裡翻翻書，或是直接到官方粉專詢問哦！",
        "那麼緊張的初心の冒險，即將展開囉！"
    };

    void Awake()
    {
        // An unset key reads as 0, so the dialogue shows only while TeacherPlay has never been
        // written.
        if (PlayerPrefs.GetInt("TeacherPlay") == 0)
        {
            TalkNumber = 0;
            Talk_Text.text = Talk[TalkNumber];
        }
        else
        {
            Object.Destroy(this.gameObject);
        }
        // The key is written on every Awake, so any later load destroys the dialogue at once.
        PlayerPrefs.SetInt("TeacherPlay", 999);
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (TalkNumber != Talk.Length - 1)
            {
                TalkNumber += 1;
                Talk_Text.text = Talk[TalkNumber];
            }
            else
            {
                Object.Destroy(this.gameObject);
            }
        }
    }
}
