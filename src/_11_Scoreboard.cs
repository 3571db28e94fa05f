/*
 * Keeps one battle's quiz tally and the skill's charge percentage: ReAnswer zeroes both counts,
 * ReScore sets the base charge, Bounce_Atk adds or removes from it but never goes below zero, and
 * Opening0 plays a sound through MusicControl.
 */
using UnityEngine;

/// <summary>
/// 答題的分數板：記錄本場戰鬥答對、答錯的題數，以及技能在測驗中累積的集氣值(傷害百分比)。
/// </summary>
public class _11_Scoreboard : MonoBehaviour
{
    [HideInInspector] public int Correct_Answer; //本場答對題數
    [HideInInspector] public int Wrong_Answer; //本場答錯題數
    [HideInInspector] public _04_MusicControl MusicControl; //哼唱器
    [HideInInspector] public int New_Atk; //目前集氣值(％)

    //戰鬥重新開始：題數歸零
    public void ReAnswer()
    {
        Correct_Answer = 0;
        Wrong_Answer = 0;
    }

    //技能的基本集氣值
    public void ReScore(int Damage)
    {
        New_Atk = Damage;
    }

    //開場進場
    public void Opening0()
    {
        MusicControl.SEPlay("Touch2");
    }

    //答對加成、答錯扣除，集氣值不會低於 0
    public void Bounce_Atk(int bonus)
    {
        New_Atk = Mathf.Max(0, New_Atk + bonus);
    }
}
