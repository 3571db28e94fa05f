/*
 * Runs a four-page tutorial book. It resets to page 0 on enable, and ReBook steps through pages by
 * sliding the strip and updating the dots, the text and the buttons. It works the same way as the
 * other book panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class TBook_3 : MonoBehaviour
{
    int Page;

    public GameObject BookObj;
    public Button NNN;
    public Button PPP;
    public Text isTalkText;
    public Text OOO;

    /// <summary>
    /// There are four entries, so page 3 is the last page and the point where next turns off.
    /// </summary>
    string[] OOOText = new string[] { "●○○○", "○●○○", "○○●○", "○○○●" };
    string[] TalkText = new string[]
    {
        "金幣可以在商店購買物品，除了戰鬥勝利、冒險背包、官網按讚獲取外，當開啟遊戲時，每30秒可增加一次金幣，增加量等同冒險層級。",
        "瑪娜可點擊旁邊的按鈕看廣告，或是使用瑪娜藥水來補充200秒，瑪娜持續時間內，戰鬥中傷害增加45%，購買移除廣告者則瑪娜常駐。",
        "遊戲中有些地方點擊會跳出解說小視窗，可以尋找看看哦。",
        "其他有不瞭解或遺漏、Bug的地方，歡迎到粉專詢問我們，將有專人解答哦~"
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

        // Page 2 sits at x = -4000.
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
