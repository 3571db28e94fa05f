/*
 * Shows a lock label for a level gate and removes the object once the saved level reaches the
 * threshold for the saved difficulty: Easy_UnLock for difficulty 1, Hard_UnLock for difficulty 2,
 * and removal regardless of level on difficulty 3.
 */
using UnityEngine;

using UnityEngine.UI; //引用介面

public class WordLock : MonoBehaviour
{
    public int Easy_UnLock; //輸入解鎖的關卡
    public int Hard_UnLock; //輸入解鎖的關卡

    private Text UnLock_Text; //介面：解鎖文字

    void Awake()
    {
        // The label is the Text on the first child, so that child must stay at index 0 in the
        // hierarchy.
        UnLock_Text = gameObject.transform.GetChild(0).GetComponent<Text>();

        switch (PlayerPrefs.GetInt("DifficultLV"))
        {
            case 1:
                UnLock_Text.text = "第 " + Easy_UnLock + " 層   解鎖"; //顯示文字
                break;
            case 2:
                UnLock_Text.text = "第 " + Hard_UnLock + " 層   解鎖"; //顯示文字
                break;
        }
    }
    void OnEnable()
    {
        switch (PlayerPrefs.GetInt("DifficultLV"))
        {
            case 1:
                // Example: with Easy_UnLock 5 a saved Lv of 5 or more removes the lock, and Lv 4
                // keeps it; a DifficultLV outside 1 to 3 matches no case and leaves it in place.
                if (PlayerPrefs.GetInt("Lv") >= Easy_UnLock) //如果數值超過設定，物件消失
                {
                    Destroy(gameObject);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("Lv") >= Hard_UnLock) //如果數值超過設定，物件消失
                {

                    Destroy(gameObject);
                }

                break;
            case 3:
                Destroy(gameObject);
                break;
        }
    }

}
