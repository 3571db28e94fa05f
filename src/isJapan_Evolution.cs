using UnityEngine;

/// <summary>
/// 假名字源頁：平假名與片假名兩張對照表，H_Open 為 true 時顯示平假名。
/// </summary>
public class isJapan_Evolution : MonoBehaviour
{
    public bool H_Open = true;
    public GameObject R_Hiragana;
    public GameObject R_Katakana;
}
