/*
 * Writes into LvText a line that goes from the given floor to the next one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打贏Boss後的晉級視窗。
/// </summary>
public class isLvUp : MonoBehaviour
{
    public Text LvText;

    //lv 是晉級前的層數
    public void LevelUP(int lv)
    {
        // For lv 3 the text reads "第 3 層 → 第 4 層".
        LvText.text = "第 " + lv + " 層 → 第 " + (lv + 1) + " 層";
    }
}
