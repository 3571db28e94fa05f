/*
 * Shows a popup for the result of a purchase or reward code. BuySuccess hides all three icons,
 * shows the one that matches x along with its message, sets GoHome, and then opens the popup.
 * ClosePage either loads the Home scene or only hides the popup, depending on GoHome.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class _100_GameIAP : MonoBehaviour
{
    //購買移除廣告、支持者、贊助商、乾爹，IAP ID:1 2 3 4
    //因點選FB、IG給予金幣:5 6
    public GameObject VIP_img;
    public GameObject Bug_img;
    public GameObject Gold_img;
    public Text PromptText;
    /// <summary>
    /// Set only in BuySuccess. It is true only for code 1, so closing the popup after that code
    /// sends the player to Home.
    /// </summary>
    bool GoHome;
    public void BuySuccess(int x)
    {
        // All three icons are hidden first, so at most one shows afterwards.
        VIP_img.gameObject.SetActive(false);
        Bug_img.gameObject.SetActive(false);
        Gold_img.gameObject.SetActive(false);
        // Codes 1–4 are purchases and 5–6 are social-link rewards. Any other code leaves every
        // icon hidden and keeps PromptText and GoHome from the previous call.
        switch (x)
        {
            case 1:
                print("購買移除廣告成功!");
                VIP_img.gameObject.SetActive(true);
                PromptText.text = "已移除廣告，即將返回首頁！";
                GoHome = true;
                break;
            case 2:
                print("購買支持禮包成功!");
                Bug_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>冒險背包</color> 3 個";
                GoHome = false;
                break;
            case 3:
                print("購買贊助禮包成功!");
                Bug_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>冒險背包</color> 15 個";
                GoHome = false;
                break;
            case 4:
                print("購買乾爹禮包成功!");
                Bug_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>冒險背包</color> 40 個";
                GoHome = false;
                break;
            case 5:
                print("前往FB獎勵!");
                Gold_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>金幣</color> 1000 個";
                GoHome = false;
                break;
            case 6:
                print("前往IG獎勵!");
                Gold_img.gameObject.SetActive(true);
                PromptText.text = "獲得 <color=#76FFAAFF>金幣</color> 1000 個";
                GoHome = false;
                break;
        }
        // The popup opens last, after its contents are set.
        this.gameObject.SetActive(true);
    }
    public void ClosePage()
    {
        if (GoHome)
        {
            // Home loads asynchronously and the popup is not hidden first.
            SceneManager.LoadSceneAsync("Home");
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
