/*
 * Runs the title screen: Awake seeds first-run defaults into PlayerPrefs, then Start picks a
 * random map, shows the thank-you object for VIP players, runs an intro coroutine and cycles map
 * sprites every 11 seconds. The intro plays a sound, then either opens the difficulty picker when
 * no difficulty is saved, or labels the saved mode and reveals the start button. Pressing start
 * calls Home_Loading, which loads scene "01" asynchronously and drives the loading bar and
 * percentage text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _Home_MapMve : MonoBehaviour {

    [Header("【開始按鈕】")]
    public GameObject New_Ver;
    public GameObject Start_Btn;

    [Header("【音樂】")]
    public _04_MusicControl MusicControl;

    [Header("【Loading的物件】")]
    bool CanTouch;
    /// <summary>
    /// Last displayed load percentage; it is 0 until the loading loop first runs.
    /// </summary>
    int loading;
    public GameObject Loading_Obj;
    public Image Loading_img;
    public Text Loading_Text;
    /// <summary>
    /// Index (0 to 3) of the map sprite that is currently faded in.
    /// </summary>
    int OpenMap;

    [Header("【感謝】")]
    public GameObject ThankObj;

    [Header("【難易度】")]
    public GameObject Diff_Obj;
    public Text Diff_Text;

    [Header("【地圖變化】")]
    public SpriteRenderer[] m_Man = new SpriteRenderer[4];
    Color OpenColor = new Color(1, 1, 1, 1);
    Color CloseColor = new Color(1, 1, 1, 0);

    private void Awake()
    {
        // Runs in Awake so the defaults exist before Start reads VIP and DifficultLV.
        FristPlay();
    }

    void Start () {
        // The int overload excludes the upper bound, so this gives 0 to 3.
        OpenMap = Random.Range(0, 4);

        StartCoroutine(m_Start());

        // 999 is the value the purchase handler stores when the VIP product is bought.
        if (PlayerPrefs.GetInt("VIP") == 999)
            ThankObj.gameObject.SetActive(true);
        else
            ThankObj.gameObject.SetActive(false);

        // The first call comes after 0.1 seconds, so the random start index is advanced once
        // before any fade is shown.
        InvokeRepeating("Map_Change", 0.1f, 11);
    }

    public IEnumerator m_Start()
    {
        yield return new WaitForSeconds(0.9f);
        MusicControl.SEPlay("Cane");

        yield return new WaitForSeconds(1.3f);
        // 0 means no difficulty has been chosen yet, which is the first-run default.
        if (PlayerPrefs.GetInt("DifficultLV") == 0)
        {
            Diff_Obj.gameObject.SetActive(true);
        }
        else
        {
            // Values other than 1 to 3 leave the label unchanged, but the start buttons are still
            // shown.
            switch (PlayerPrefs.GetInt("DifficultLV"))
            {
                case 1:
                    Diff_Text.text = "簡易模式";
                    break;
                case 2:
                    Diff_Text.text = "困難模式";
                    break;
                case 3:
                    Diff_Text.text = "噩夢模式";
                    break;
            }

            New_Ver.gameObject.SetActive(true);
            Start_Btn.gameObject.SetActive(true);
        }
    }

    public void Home_Loading()
    {
        // Starts false; after the first press it is set true, so later presses do nothing.
        if (CanTouch == false)
        {
            MusicControl.SEPlay("Touch2");

            CanTouch = true;
            Start_Btn.gameObject.SetActive(false);

            Loading_Obj.gameObject.SetActive(true);
            StartCoroutine("Enter");
        }
    }

    IEnumerator Enter()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation async = SceneManager.LoadSceneAsync("01");
        // Shown before the loop runs, so the first text reads "Loading0%" with no dots.
        Loading_Text.text = "Loading" + loading.ToString() + "%";
        Loading_img.fillAmount = async.progress + 0.1f;

        while (!async.isDone)
        {
            // Adds 10 points so the bar looks further along, capped at 100; for example, progress
            // 0.5 gives 50 + 10 = 60%.
            loading = Mathf.Min((int)(async.progress * 100) + 10, 100);
            Loading_Text.text = "Loading..." + loading.ToString() + "%";
            Loading_img.fillAmount = async.progress + 0.1f;

            // Waits one frame before polling progress again.
            yield return null;
        }
    }

    public void Map_Change()
    {
        OpenMap++;

        // Wraps the index, so 3 becomes 0 rather than 4.
        if (OpenMap >= 4)
            OpenMap = 0;

        // m_Man needs at least 4 entries. Only the sprite at OpenMap fades to alpha 1 over one
        // second, and the rest fade to alpha 0.
        for (int a = 0; a < 4; a++)
        {
            if(OpenMap == a)
            {
                //讓地圖逐漸開啟
                LeanTween.color(m_Man[a].gameObject, OpenColor, 1);
            }
            else
            {
                //讓地圖慢慢關閉
                LeanTween.color(m_Man[a].gameObject, CloseColor, 1);
            }
        }
    }

    public void FristPlay()
    {
        // A missing key reads as 0, so this block runs only once per install because the flag is
        // set to 1 at the end.
        if (PlayerPrefs.GetInt("FristPlay") == 0)
        {
            print("第一次玩~");
            // These flags are reset to 0, which is the value the purchase handlers require before
            // granting an item.
            PlayerPrefs.SetInt("VIP", 0);
            PlayerPrefs.SetInt("Donate_30", 0);
            PlayerPrefs.SetInt("Donate_120", 0);
            PlayerPrefs.SetInt("Donate_300", 0);

            PlayerPrefs.SetInt("Player_Language", 0);

            PlayerPrefs.SetInt("Gold", 1000);
            PlayerPrefs.SetInt("Lv", 1);
            PlayerPrefs.SetInt("Star", 0);
            PlayerPrefs.SetInt("BossHP", 100);

            PlayerPrefs.SetFloat("Voice_Value", 1);
            PlayerPrefs.SetFloat("Music_Value", 1);
            PlayerPrefs.SetFloat("SE_Value", 1);


            PlayerPrefs.SetInt("Prop_2", 0);
            PlayerPrefs.SetInt("Prop_3", 0);
            PlayerPrefs.SetInt("Prop_4", 10);
            PlayerPrefs.SetInt("Prop_5", 5);
            PlayerPrefs.SetInt("Prop_6", 1);
            PlayerPrefs.SetInt("Prop_7", 0);
            PlayerPrefs.SetInt("Prop_8", 1);
            PlayerPrefs.SetInt("Prop_9", 1);
            PlayerPrefs.SetInt("Prop_10", 1);
            PlayerPrefs.SetInt("Prop_11", 1);
            PlayerPrefs.SetInt("Prop_12", 0);
            PlayerPrefs.SetInt("Prop_13", 0);
            PlayerPrefs.SetInt("Prop_14", 0);
            PlayerPrefs.SetInt("Prop_15", 0);
            PlayerPrefs.SetInt("Prop_16", 0);
            PlayerPrefs.SetInt("Prop_17", 20);

            PlayerPrefs.SetInt("Correct", 0);


            PlayerPrefs.SetInt("Talent1_Lv", 1);
            PlayerPrefs.SetInt("Talent2_Lv", 1);
            PlayerPrefs.SetInt("Talent3_Lv", 1);
            PlayerPrefs.SetInt("Talent4_Lv", 1);
            PlayerPrefs.SetInt("Talent5_Lv", 1);
            PlayerPrefs.SetInt("Talent6_Lv", 1);
            PlayerPrefs.SetInt("Talent7_Lv", 1);
            PlayerPrefs.SetInt("Talent8_Lv", 1);


            //冒險家
            PlayerPrefs.SetInt("Player1_ATK", 8);
            PlayerPrefs.SetInt("Player1_DEF", 2);
            PlayerPrefs.SetInt("Player1_AGI", 5);
            PlayerPrefs.SetInt("Player1_LUK", 5);

            //皇家騎士
            PlayerPrefs.SetInt("Player2_ATK", 8);
            PlayerPrefs.SetInt("Player2_DEF", 8);
            PlayerPrefs.SetInt("Player2_AGI", 4);
            PlayerPrefs.SetInt("Player2_LUK", 4);

            //小鬼
            PlayerPrefs.SetInt("Player3_ATK", 8);
            PlayerPrefs.SetInt("Player3_DEF", 3);
            PlayerPrefs.SetInt("Player3_AGI", 7);
            PlayerPrefs.SetInt("Player3_LUK", 4);


            PlayerPrefs.SetInt("GoToFB", 0);
            PlayerPrefs.SetInt("GoToIG", 0);
            PlayerPrefs.SetInt("TeacherPlay", 0);
            PlayerPrefs.SetInt("ADWatch", 0);
            PlayerPrefs.SetInt("DifficultLV", 0);

            PlayerPrefs.SetInt("FristPlay", 1);
        }
    }
}
