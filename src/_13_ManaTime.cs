/*
 * Tracks a mana timer counted in seconds. VIP 999 players get a permanent display and no
 * countdown. Other players start at 0 and lose one point per second from a repeating call, and the
 * mana object hides once the count reaches 0. ManaAdd, called after a rewarded video, refills the
 * count to 200 and shows the object again.
 */
using UnityEngine;
using UnityEngine.UI;

public class _13_ManaTime : MonoBehaviour {
    public int m_Mana;
    public Text Mana_Text;
    public GameObject Mana_Obj;

    public GameObject Shackimg;
    private void Start() {
        if (PlayerPrefs.GetInt("VIP") == 999) {
            m_Mana = 200;
            Mana_Text.text = "<color=#FFC427FF>放題</color>";
            Mana_Obj.gameObject.SetActive(true);
            Shackimg.gameObject.SetActive(false);
        } else {
            m_Mana = 0;
            Mana_Calculation();
            InvokeRepeating("Mana_second", 1.0f, 1.0f);
        }
    }
    public void ManaAdd() {
        if (PlayerPrefs.GetInt("VIP") != 999) {
            m_Mana = 200;
            Mana_Obj.gameObject.SetActive(true);
            Mana_Calculation();
        }
    }
    public void Mana_second() {
        if (m_Mana > 0) {
            m_Mana--;
        } else {
            Mana_Obj.gameObject.SetActive(false);
        }
        Mana_Calculation();
    }
    public void Mana_Calculation() {
        if (m_Mana <= 0) {
            Mana_Text.text = "0";
        } else {
            Mana_Text.text = "<color=#FFC427FF>" + m_Mana + "</color>";
        }
    }
}
