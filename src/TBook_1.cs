/*
 * Runs a paged tutorial book. OnEnable resets it to page 0. ReBook moves the page by its argument,
 * slides the page strip with LeanTween, and updates the dot indicator, the page text and the
 * next/previous buttons. OOOText and TalkText run in parallel, with one entry per page.
 */
using UnityEngine;
using UnityEngine.UI;

public class TBook_1 : MonoBehaviour
{
    int Page;

    public GameObject BookObj;
    public Button NNN;
    public Button PPP;
    public Text isTalkText;
    public Text OOO;

    /// <summary>
    /// Each string marks one page by putting the filled dot at that page's index. The array's
    /// length sets the page count used by the next-button check.
    /// </summary>
    string[] OOOText = new string[] { "●○○○○○○", "○●○○○○○", "○○●○○○○", "○○○●○○○", "○○○○●○○", "○○○○○●○", "○○○○○○●" };
    string[] TalkText = new string[]
    {
        "首先，在畫面下方有一本「日語」，會依照闖關進度解鎖50音的字，玩家需要學習已開放的假名，在之後的戰鬥中進行測驗。",
        "假名頁分別有平假名、片假名、羅馬拼音，最後兩個按鈕則為字源與語音。",
        "再來，畫面下的「角色」是玩家操作的三位英雄的能力。",
        "當玩家持有道具賢者之石時，可以用來增加英雄的基本數值，點擊基本數值名稱可查看數值影響的能力。",
        "點擊角色頁面的技能圖，可以查看該技能的效果與能力。",
        "接著，畫面左下的「強化」則是角色的天賦頁面，可以強化角色的主動能力。",
        "強化技能時需消耗答題點數，點數是由戰鬥中答對題目來獲得，要注意的是，如果戰鬥中逃跑則無法獲得答題點數喔！"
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
        Page += x;

        OOO.text = OOOText[Page];

        // Each page is 2000 local units wide, so page 3 slides the strip to x = -6000.
        LeanTween.moveLocalX(BookObj.gameObject, Page * -2000f, 0.2f);
        isTalkText.text = TalkText[Page];

        NNN.interactable = Page != OOOText.Length - 1;
        PPP.interactable = Page != 0;
    }
    public void ClosePage()
    {
        this.gameObject.SetActive(false);
    }
}
