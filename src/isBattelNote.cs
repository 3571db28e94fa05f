/*
 * Keeps a five-line battle log in which each new sentence enters at the top and the oldest line
 * falls off.
 */
using UnityEngine;
using UnityEngine.UI;

public class isBattelNote : MonoBehaviour
{ 
	/// <summary>
    /// 戰鬥紀錄
    /// </summary>
    public Text[] Battel_Diary = new Text[5];

    /// <summary>
    /// 空的紀錄
    /// </summary>
    public void NullDiary()
    {
        // Slots 0 to 4 must all be assigned in the Inspector, or clearing throws when it reaches
        // an empty slot.
        for (int a = 0; a < 5; a++)
        {
            Battel_Diary[a].text = string.Empty;
        }
    }

    /// <summary>
    /// 存入一段紀錄
    /// </summary>
    public void SaveDiary(string Sentence)
    {
        // Copying runs from the bottom up so every line moves down one slot before it is
        // overwritten. Slot 4's old text is lost.
        for (int a = 4; a > 0; a--)
        {
            Battel_Diary[a].text = Battel_Diary[a - 1].text;
        }
        Battel_Diary[0].text = string.Empty + Sentence;
    }

	/// <summary>
    /// 打開Diary
    /// </summary>
	public void Open_Close(bool Open)
	{
		gameObject.SetActive(Open);
	}
}
