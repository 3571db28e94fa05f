/*
 * Plays the end-of-battle results screen and offers doubled loot for watching an ad.
 * Settlement_Score clears the texts and starts Countdown. Countdown counts up the correct and
 * wrong answers, adds the correct count to the Correct preference, counts up the gold, shows two
 * item lines, lights the stars and saves the treasure. At the end a VIP 0 player sees the ad
 * button if a video is loaded, or the continue object if not; any other VIP value gets the doubled
 * result straight away. WatchAD runs isWatchAD to redraw the loot with the doubled flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class isSettlement : MonoBehaviour {
    public _07_BattelControl BattelControl;
    public _04_MusicControl MusicControl;
    public _11_Scoreboard Scoreboard;

    [Header("【答題】")]
    public Text OOO;
    public Text XXX;
    [Header("【獲得】")]
    public Text Gold;
    public Text Porp_1;
    public Text Porp_2;
    public isLvUp LvUp_Obj;

    [Header("【看廣告道具加倍】")]
    public GameObject Re_Obj;
    public GameObject AD_Obj;
    public AdmobGet m_AdmobGet;

    [Header("【星星】")]
    public Button[] Star_Btn = new Button[3];

    public void Settlement_Score() {
        OOO.text = "";
        XXX.text = "";
        Gold.text = "";
        Porp_1.text = "";
        Porp_2.text = "";
        StartCoroutine(Countdown());
    }

    public IEnumerator Countdown() {
        for (int i = 0; i < 3; i++) {
            Star_Btn[i].interactable = false;
        }
        AD_Obj.gameObject.SetActive(false);
        Re_Obj.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        if (Scoreboard.Correct_Answer > 0) {
            float Lerp_Time = 0;
            for (int i = 0; i < 15; i++) {
                // Lerp_Time grows by 4 × frame time per step, not by the 0.02-second wait. At 60
                // fps the 15 steps reach about 1.0; at 30 fps it reaches 1 after 8 steps and Lerp
                // clamps. The line after the loop writes the exact total either way.
                Lerp_Time += 4 * Time.deltaTime;
                yield return new WaitForSeconds(0.02f);
                OOO.text = "答對 <color=#5BFF45FF>" + Mathf.CeilToInt(Mathf.Lerp(0 , Scoreboard.Correct_Answer, Lerp_Time)) + "</color> 題";
            }
            OOO.text = "答對 <color=#5BFF45FF>" + Scoreboard.Correct_Answer + "</color> 題";
        } else {
            OOO.text = "答對 <color=#5BFF45FF>" + Scoreboard.Correct_Answer + "</color> 題";
            yield return new WaitForSeconds(0.3f);
        }

        // Adds to the running total each time the results screen runs.
        PlayerPrefs.SetInt("Correct", PlayerPrefs.GetInt("Correct") + Scoreboard.Correct_Answer);
        print("存入答對題數!!");

        if (Scoreboard.Wrong_Answer > 0) {
            float Lerp_Time = 0;
            for (int i = 0; i < 15; i++) {
                Lerp_Time += 4 * Time.deltaTime;
                yield return new WaitForSeconds(0.02f);
                XXX.text = "答錯 <color=#FF4444FF>" + Mathf.CeilToInt(Mathf.Lerp(0, Scoreboard.Wrong_Answer, Lerp_Time)) + "</color> 題";
            }
            XXX.text = "答錯 <color=#FF4444FF>" + Scoreboard.Wrong_Answer + "</color> 題";
        } else {
            XXX.text = "答錯 <color=#FF4444FF>" + Scoreboard.Wrong_Answer + "</color> 題";
            yield return new WaitForSeconds(0.3f);
        }

        // Gold is requested here with false as the first argument; isWatchAD passes true and
        // labels its result as doubled.
        int OverGold = BattelControl.m_Monster.Treasure.isGold(false, BattelControl.m_Monster.isMVP);
        float GoldTime = 0;
        for (int i = 0; i < 15; i++) {
            GoldTime += 4 * Time.deltaTime;
            yield return new WaitForSeconds(0.02f);
            Gold.text = "金幣 " + Mathf.CeilToInt(Mathf.Lerp(0, OverGold, GoldTime)) + " 枚";
        }
        Gold.text = "金幣 " + OverGold + " 枚";
        yield return new WaitForSeconds(0.3f);
        Porp_1.text = BattelControl.m_Monster.Treasure.isWater(false);
        yield return new WaitForSeconds(0.3f);
        Porp_2.text = BattelControl.m_Monster.Treasure.isProp(false);
        yield return new WaitForSeconds(0.5f);

        // A Boss fight raises Lv by one only while Lv is below Over_Lv, and then lights all three
        // stars. Other fights light one star per point of the Star preference; for example, Star 2
        // lights the first two.
        if (BattelControl.GameControl.isMonsterType == GameControl.MonsterType.Boss && PlayerPrefs.GetInt("Lv") < BattelControl.Over_Lv) {
            LvUp_Obj.LevelUP(PlayerPrefs.GetInt("Lv"));
            PlayerPrefs.SetInt("Lv", PlayerPrefs.GetInt("Lv") + 1);
            for (int i = 0; i < 3; i++) {
                MusicControl.SEPlay("StarAdd");
                Star_Btn[i].interactable = true;
                yield return new WaitForSeconds(0.3f);
            }
            MusicControl.SEPlay("LvUP");
            LvUp_Obj.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);
        } else {
            for (int i = 0; i < 3; i++) {
                if (PlayerPrefs.GetInt("Star") > i) {
                    MusicControl.SEPlay("StarAdd");
                    Star_Btn[i].interactable = true;
                    yield return new WaitForSeconds(0.3f);
                }
            }
        }

        // Saving happens after the display and before the ad choice; isWatchAD calls Save_this
        // again before it shows the doubled amounts.
        BattelControl.m_Monster.Treasure.Save_this();

        if (PlayerPrefs.GetInt("VIP") == 0) {
            // The video must already exist here, which for VIP 0 depends on AdmobGet's Start
            // having assigned it.
            if (m_AdmobGet.rewardBasedVideo.IsLoaded()) {
                AD_Obj.gameObject.SetActive(true);
            } else {
                Re_Obj.gameObject.SetActive(true);
            }
        } else {
            StartCoroutine(isWatchAD());   
        }
    }

    public void WatchAD() {
        StartCoroutine(isWatchAD());
    }

    /// <summary>
    /// Hides the ad button, repeats the gold and item count-up with the doubled flag set, and
    /// finally shows the continue object.
    /// </summary>
    public IEnumerator isWatchAD() {
        AD_Obj.gameObject.SetActive(false);
        BattelControl.m_Monster.Treasure.Save_this();

        int OverGold = BattelControl.m_Monster.Treasure.isGold(true, BattelControl.m_Monster.isMVP);
        float GoldTime = 0;
        for (int i = 0; i < 15; i++) {
            GoldTime += 4 * Time.deltaTime;
            yield return new WaitForSeconds(0.02f);
            Gold.text = "金幣 " + Mathf.CeilToInt(Mathf.Lerp(0, OverGold, GoldTime)) + " 枚";
        }
        Gold.text = "金幣 " + OverGold + " 枚 (2倍)";
        yield return new WaitForSeconds(0.3f);
        Porp_1.text = BattelControl.m_Monster.Treasure.isWater(true);
        yield return new WaitForSeconds(0.3f);
        Porp_2.text = BattelControl.m_Monster.Treasure.isProp(true);
        yield return new WaitForSeconds(0.5f);
        Re_Obj.gameObject.SetActive(true); 
    }
}
