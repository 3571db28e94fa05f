/*
 * Handles one answer button in a quiz battle. ABC hooks the click to isInput, which, while
 * Topic.isStart is true, compares this button's code with Topic.isCode, plays a sound, closes the
 * question and starts Test_Over. Test_Over turns answer speed into an attack bonus or penalty,
 * waits, then asks Topic for the next question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _09_AnsEnter : MonoBehaviour
{
    //UI
    public _07_BattelControl BattelControl;
    [HideInInspector] public _08_Topic Topic;
    [HideInInspector] public int Button_Code;
    [HideInInspector] public Button isBtn;
    public Text AnsEnter_Text;
    public GameObject CorrectSE;

    //初始化
    public void ABC()
    {
        isBtn = transform.gameObject.GetComponent<Button>();
        isBtn.onClick.AddListener(isInput);
    }

    //輸入答案
    public void isInput()
    {

        if (Topic.isStart)
        {

            //判斷對錯
            if (Button_Code == Topic.isCode)
            {
                print("答對!!");
                Topic.MusicControl.SEPlay("OO");
                // Clearing isStart at once makes later clicks on any option sharing this Topic
                // return early while the result plays out.
                Topic.isStart = false;
                CorrectSE.gameObject.SetActive(true);
                StartCoroutine(Test_Over(true));

                //題庫對答案
                if (Topic.BattelControl.GameControl.isMonsterType != GameControl.MonsterType.Exercise)
                {
                    // Fights of the Exercise monster type leave the scoreboard counts unchanged.
                    Topic.Scoreboard.Correct_Answer++;
                }

            }
            else
            {
                print("答錯!!");
                Topic.MusicControl.SEPlay("XX");
                Topic.isStart = false;
                StartCoroutine(Test_Over(false));

                //題庫錯答案
                if (Topic.BattelControl.GameControl.isMonsterType != GameControl.MonsterType.Exercise)
                {
                    Topic.Scoreboard.Wrong_Answer++;
                }

            }

        }

    }

    //結束一題
    IEnumerator Test_Over(bool Yes)
    {
        //按鈕無效化
        for (int i = 0; i < 3; i++)
        {
            // Only the option whose Button_Code equals Topic.isCode stays interactable, so the
            // right answer is shown whether the player was right or wrong.
            Topic.isTest_Option[i].GetComponent<Button>().interactable = Topic.isTest_Option[i].Button_Code == Topic.isCode;
        }

        //結算傷害
        int Bonus = 0;
        if (Yes)
        {
            // If isTime/TimeMax evaluates to 0.6, the bonus is 5 + ceil(6) = 11, shown as +11%.
            Bonus = 5 + Mathf.CeilToInt(10f * (Topic.isTime / Topic.TimeMax));
            BattelControl.RoleReinforcement.text = BattelControl.RoleReinforcement.text + "\n" + "正確答案+<color=#FDFF72FF>" + Bonus + "%</color>";
        }
        else
        {
            // With a ratio of 0.6, the penalty is -5 - ceil(3.6) = -9, shown as -9%.
            Bonus = -5 - Mathf.CeilToInt(6f * (Topic.isTime / Topic.TimeMax));
            BattelControl.RoleReinforcement.text = BattelControl.RoleReinforcement.text + "\n" + "錯誤答案-<color=#FF4444FF>" + Mathf.Abs(Bonus) + "%</color>";
        }
        Topic.Scoreboard.Bounce_Atk(Bonus);
        // CorrectSE is hidden after the pause on both paths, before the next question begins.
        yield return new WaitForSeconds(1.5f);
        CorrectSE.gameObject.SetActive(false);
        Topic.isTestBegins();
    }


}
