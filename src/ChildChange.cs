using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each time it is enabled, owned purchases move to the end of the list and their buy buttons are
/// disabled.
/// </summary>
public class ChildChange : MonoBehaviour {
    public GameObject m_VIP;
    public GameObject m_Donate_30;
    public GameObject m_Donate_120;
    public GameObject m_Donate_300;
    public Button[] BuyBtn = new Button[4];

    private void OnEnable() {
        int Child_Count = this.transform.childCount;
        if (PlayerPrefs.GetInt("VIP") == 999) {
            // Index Child_Count - 1 is the last child, so when several items are owned, the one
            // checked later ends up at the very end.
            m_VIP.transform.SetSiblingIndex(Child_Count - 1);
            BuyBtn[0].interactable = false;
        }
        if (PlayerPrefs.GetInt("Donate_30") == 999) {
            m_Donate_30.transform.SetSiblingIndex(Child_Count - 1);
            BuyBtn[1].interactable = false;
        }
        if (PlayerPrefs.GetInt("Donate_120") == 999) {
            m_Donate_120.transform.SetSiblingIndex(Child_Count - 1);
            BuyBtn[2].interactable = false;
        }
        if (PlayerPrefs.GetInt("Donate_300") == 999) {
            m_Donate_300.transform.SetSiblingIndex(Child_Count - 1);
            BuyBtn[3].interactable = false;
        }
    }
}
