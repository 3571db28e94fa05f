/*
 * Fills the bag-reward window's three text fields: a gold line built around the count, and the
 * potion and item lines exactly as passed in.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打開冒險背包後的獲得視窗。
/// </summary>
public class isBagOpen : MonoBehaviour
{
    public Text Gold_Text;
    public Text Water_Text;
    public Text Prop_Text;

    public void GetOpen(int gold, string potionLine, string itemLine)
    {
        Gold_Text.text = "獲得 " + gold + " 枚金幣";
        Water_Text.text = potionLine;
        Prop_Text.text = itemLine;
    }
}
