/*
 * Acts as the main menu controller: it gathers sibling components in Awake, starts battles,
 * switches pages and opens the explanation and item windows. Gold and floor level live in
 * PlayerPrefs. Gold_UP adds Lv × DifficultLV gold every 30 seconds, and Refresh_Gold redraws both
 * texts. The one-time link rewards and the ad-watch counter also read and write PlayerPrefs. The
 * link rewards use 999 to mark a reward already given.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {
    [Header("【鏡頭的震動】")]
    public Animator CameraShake;
    [Header("【鏡頭的縮放】")]
    public Animator CameraRoom;
    [Header("【放技能黑幕】")]
    public Animator MapBlack;
    [Header("【轉場的黑幕】")]
    public Animator Transitions;
    [HideInInspector]
    public _01_ClickSakura HP_Pool;
    [HideInInspector]
    public _03_MonsterValue MonsterValue;
    [HideInInspector]
    public _04_MusicControl MusicControl;
    [HideInInspector]
    public _99_Language Language;
    [HideInInspector]
    public _07_BattelControl BT;
    [Header("【背景的地圖】")]
    public _06_MapControl MapControl;
    [Header("【最底下選單】")]
    public Animator OOO_anim;
    [Header("【右上角系統】")]
    public GameObject isSystem;
    [Header("【說明欄】")]
    public GameObject Interpretation_Black;
    public GameObject Interpretation_windows;
    public Text[] m_Article;
    [Header("【道具說明視窗】")]
    public GameObject Commentary_windows;
    public Text Commentary_Title;
    public Text Commentary_Article;
    public Text Commentary_Annotation;
    public Image Commentary_Image;
    [Header("【金幣數量與關卡】")]
    public Text Gold_Text;
    public Text LV_Text;
    public _100_GameIAP GoToFB;
    [Header("【瑪娜能量】")]
    public _13_ManaTime ManaTime;

    public GameObject Bag_Open;
    public MonsterType isMonsterType;

    [Header("【關卡星星限制】")]
    public isStar m_StarLv;

    [Header("【觀看廣告試用角色】")]
    public GameObject ADWatch_Obj;
    public Image ADWatch_Cold;
    public Text ADWatch_Text;

    [Header("【切換頁面】")]
    public GameObject[] isPage = new GameObject[6];
    public Button[] isPage_Btn = new Button[6];

    [Header("【教學】")]
    public GameObject[] Teacher_Book = new GameObject[3];

    /// <summary>
    /// All five components are read from this same GameObject, so they have to be attached next to
    /// it. BT also receives a reference back to this controller.
    /// </summary>
    private void Awake() {
        MonsterValue = gameObject.GetComponent<_03_MonsterValue>();
        MusicControl = gameObject.GetComponent<_04_MusicControl>();
        HP_Pool = gameObject.GetComponent<_01_ClickSakura>();
        Language = gameObject.GetComponent<_99_Language>();
        BT = gameObject.GetComponent<_07_BattelControl>();
        BT.GameControl = gameObject.GetComponent<GameControl>();
        Transitions.gameObject.SetActive(true);
        Refresh_Gold();
        Refresh_ADWatch();
    }

    private void Start() {
        // Gold_UP is invoked by its name string every 30 seconds, starting 30 seconds after Start,
        // so renaming the method breaks this call.
        InvokeRepeating("Gold_UP", 30f, 30f);
    }
    public enum MonsterType { Monster, Boss, Exercise };
    public void Battel_Go(int Difficult) {//Difficult 0 = 一般模式 / Difficult 1 = Boss模式 / Difficult 2 = 練習模式
        // Nothing happens while the player cannot battle. Difficult 1 also needs a Star preference
        // of at least 3; otherwise the not-qualified object is switched off and on so it is
        // enabled afresh even if already showing. Values other than 0, 1 or 2 do nothing.
        if (BT.m_Player.CanBattel) {
            switch (Difficult) {
                case 0:
                    isMonsterType = MonsterType.Monster;
                    print("進行普通戰鬥!");
                    Battel_Go_2(Difficult);
                    break;
                case 1:
                    if (PlayerPrefs.GetInt("Star") >= 3) {
                        isMonsterType = MonsterType.Boss;
                        print("進行Boss晉級戰!");
                        Battel_Go_2(Difficult);
                    } else {
                        m_StarLv.NotQualified.SetActive(false);
                        m_StarLv.NotQualified.SetActive(true);
                    }
                    break;
                case 2:
                    isMonsterType = MonsterType.Exercise;
                    print("進行練習模式戰鬥!");
                    Battel_Go_2(Difficult);
                    break;
            }
        }
    }
    /// <summary>
    /// Hides the not-qualified message and clears the bottom menu's IN animator flag before passing
    /// the difficulty on to BT.
    /// </summary>
    public void Battel_Go_2(int Difficult) {
        m_StarLv.NotQualified.SetActive(false);
        OOO_anim.SetBool("IN", false);
        BT.Battel_Go(Difficult);
    }
    public void Transitions_B(bool Black) {
        Transitions.SetBool("Open", Black);
    }
    /// <summary>
    /// Activates only page x of the six and disables only its tab button. An x outside 0 to 5 hides
    /// every page and leaves all tabs enabled.
    /// </summary>
    public void Pagebtn(int x) {
        MusicControl.SEPlay("Touch");
        for (int i = 0; i < 6; i++) {
            isPage[i].gameObject.SetActive(x == i);
            isPage_Btn[i].interactable = !(x == i);
        }
    }

    /// <summary>
    /// The window is placed at PosY and then slides 5 units toward zero over 0.3 seconds. For
    /// example, PosY −100 animates to −95 and PosY 200 to 195.
    /// </summary>
    public void isInterpretation(string x, string y, float PosY) {
        m_Article[0].text = "" + x;
        m_Article[1].text = "" + y;
        Interpretation_windows.transform.localPosition = new Vector3(0, PosY, 0);
        Interpretation_Black.gameObject.SetActive(true);
        if (PosY <= 0) {
            LeanTween.moveLocalY(Interpretation_windows, PosY + 5, 0.3f);
        } else {
            LeanTween.moveLocalY(Interpretation_windows, PosY - 5, 0.3f);
        }
    }
    public void notInterpretation() {
        Interpretation_Black.gameObject.SetActive(false);
    }

    public void isCommentary(string Title, string Article, string Annotation, string Number) {
        // The sprite is loaded from the Image resource folder by Number; if no such resource
        // exists, the image gets no sprite.
        Sprite _Sprite = Resources.Load<Sprite>("Image/" + Number);
        Commentary_Image.sprite = _Sprite;
        Commentary_Title.text = Title;
        Commentary_Article.text = Article;
        Commentary_Annotation.text = Annotation;
        Commentary_windows.gameObject.SetActive(true);
        MusicControl.SEPlay("Touch2");
    }
    /// <summary>
    /// Closing the item window also closes the bag.
    /// </summary>
    public void notCommentary() {
        Commentary_windows.gameObject.SetActive(false);
        Bag_Open.gameObject.SetActive(false);
    }

    public void isSystem_Page(bool Open) {
        isSystem.gameObject.SetActive(Open);
        if (Open) {
            MusicControl.SEPlay("Touch2");
        }
    }

    public void Gold_UP() {
        // Example: Lv 4 and DifficultLV 3 add 12 gold per tick. Keys that were never set read as 0
        // and add nothing.
        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + PlayerPrefs.GetInt("Lv") * PlayerPrefs.GetInt("DifficultLV"));
        Refresh_Gold();
    }
    public void Refresh_Gold() {
        Gold_Text.text = "" + PlayerPrefs.GetInt("Gold");
        LV_Text.text = "第 " + PlayerPrefs.GetInt("Lv") + " 層";
    }
    public void Goto_FB() {
        Application.OpenURL("https://www.facebook.com/examplegamestudio/");
        // The link opens on every call, but the 1000 gold is granted once, because GoToFB is then
        // set to 999. BuySuccess receives 5 here and 6 in the other link method.
        if (PlayerPrefs.GetInt("GoToFB") == 0) {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 1000);
            PlayerPrefs.SetInt("GoToFB", 999);
            GoToFB.BuySuccess(5);
            Refresh_Gold();
        }
    }
    public void Goto_IG() {
        Application.OpenURL("https://www.instagram.com/examplegamestudio/");
        if (PlayerPrefs.GetInt("GoToIG") == 0) {
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 1000);
            PlayerPrefs.SetInt("GoToIG", 999);
            GoToFB.BuySuccess(6);
            Refresh_Gold();
        }
    }

    public void Goto_Teacher_Book(int x) {
        MusicControl.SEPlay("Touch2");
        Teacher_Book[x].gameObject.SetActive(true);
    }

    public void Refresh_ADWatch() {
        // The counter shows only for VIP 0. Each watch fills 1/35 of the bar, so 7 watches give
        // 0.2. The text stops at 35 while the stored count keeps growing.
        ADWatch_Obj.gameObject.SetActive(PlayerPrefs.GetInt("VIP") == 0);
        ADWatch_Cold.fillAmount = PlayerPrefs.GetInt("ADWatch") / 35f;
        ADWatch_Text.text = "" + Mathf.Min(PlayerPrefs.GetInt("ADWatch"), 35);
    }
}
