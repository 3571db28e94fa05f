/*
 * Runs a second seven-page tutorial book in the same way. Enabling it returns to page 0. ReBook
 * shifts the page by x, moves the strip, and refreshes the dots, the text and the interactable
 * state of both buttons. The indicator and text arrays must stay the same length.
 */
using UnityEngine;
using UnityEngine.UI;

public class TBook_2 : MonoBehaviour
{
    int Page;

    public GameObject BookObj;
    public Button NNN;
    public Button PPP;
    public Text isTalkText;
    public Text OOO;

    string[] OOOText = new string[] { "●○○○○○○", "○●○○○○○", "○○●○○○○", "○○○●○○○", "○○○○●○○", "○○○○○●○", "○○○○○○●" };
    string[] TalkText = new string[]
    {
        "戰鬥共分成三種模式，在一般冒險中打贏小怪收集三顆星星後，就能獲得挑戰Boss的資格，戰勝即可晉級。",
        "戰鬥採取行動條的方式，根據角色移動速度，先抵達終點的人可以行動，行動完後返回起點。",
        "要注意的是，玩家的生命是三位英雄的總和，因此想增加更多生命值可投資在萊諾身上。",
        "當輪到玩家回合，且怪物剛好在特定位置時，可以觸發「我鎖定你了」增傷，亞莉亞中距離、萊諾近距離、夏佐遠距離觸發。",
        "玩家發動「攻擊技能」時，需回答4題50音題目，會根據正確率、時間影響最後傷害，並依在場上的英雄而有不同的題型。",
        "最後獲得三顆星時，可挑戰Boss級魔物，挑戰失敗也不用擔心，Boss的生命值會紀錄上次戰後的剩餘血量，但最低只能到50%哦！。",
        "戰勝Boss後即可進入更困難的層級(最高30層)，並依照層數解鎖50音假名，快來試試看你的50音能力能開拓到什麼境界吧！"
    };

    private void OnEnable()
    {
        Page = 0;
        LeanTween.moveLocalX(BookObj.gameObject, 0f, 0.2f);
        OOO.text = OOOText[Page];
        isTalkText.text = TalkText[Page];
        NNN.interactable = true;
        PPP.interactable = false;
    }
    public void ReBook(int x)
    {
        // ReBook does no range check of its own. The button states set below are what limit
        // paging.
        Page += x;
        OOO.text = OOOText[Page];

        LeanTween.moveLocalX(BookObj.gameObject, Page * -2000f, 0.2f);
        isTalkText.text = TalkText[Page];

        // With seven pages, next turns off at page 6 and previous at page 0, so steps of one stay
        // within 0–6.
        NNN.interactable = Page != OOOText.Length - 1;
        PPP.interactable = Page != 0;
    }
    public void ClosePage()
    {
        this.gameObject.SetActive(false);
    }
}
