/*
 * Lets the player choose a difficulty from 1 to 3. Checkthis records the choice, highlights it and
 * opens a confirmation. isTheLV saves the choice to DifficultLV and shows the home start button.
 * Ex_Btn becomes usable 60 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class _999_Difficult : MonoBehaviour
{
    public _Home_MapMve HMObj;
    
    int OverLv;

    public GameObject CheckOver;

    public Image[] isLv = new Image[3];
    public Button Ex_Btn;

    void Start()
    {
        Ex_Btn.interactable = false;
        Invoke("CanEX",60f);
    }

    public void Checkthis(int x)
    {
        HMObj.MusicControl.SEPlay("Touch2");
        OverLv = x;

        for (int i = 0; i < 3; i++)
        {
            // isLv is zero-based, so choosing 2 shows isLv[1] and hides the other two.
            isLv[i].gameObject.SetActive(OverLv == i+1);
        }
        CheckOver.gameObject.SetActive(true);
    }

    public void isTheLV()
    {
        HMObj.MusicControl.SEPlay("Cane");
        PlayerPrefs.SetInt("DifficultLV", OverLv);
        HMObj.Start_Btn.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }
    public void CanEX()
    {
        Ex_Btn.interactable= true;
    }
}
