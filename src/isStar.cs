/*
 * Each time it is enabled, reflects the saved Star count and Boss HP. Star buttons become
 * interactable up to that count, and the boss button effect and HP panel appear at three or more
 * stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class isStar : MonoBehaviour
{
    public Button[] StarBtn = new Button[3];
    public GameObject BossBtn_SE;
    public GameObject NotQualified;

    [Header("【Boss剩餘生命比例】")]
    public GameObject BossHP_Cavnas;
    public Image BossHP_Img;
    public Text BossHP_Lave;

    void OnEnable()
    {
        NotQualified.gameObject.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            // With Star at 2, buttons 0 and 1 become interactable and button 2 does not.
            StarBtn[i].interactable = i < PlayerPrefs.GetInt("Star");
        }
        BossBtn_SE.gameObject.SetActive(PlayerPrefs.GetInt("Star") >= 3);

        BossHP_Cavnas.gameObject.SetActive(PlayerPrefs.GetInt("Star") >= 3);
        BossHP_Lave.text = PlayerPrefs.GetInt("BossHP") + "%";
        // BossHP is a whole percent, so 60 fills 0.6 of the bar.
        BossHP_Img.fillAmount = PlayerPrefs.GetInt("BossHP") / 100f;
    }
}
