/*
 * Drives one talent row. Mosaic caches its first three children. Re_News shows the level and bonus
 * from the saved Talent<Number>_Lv value and locks the row at level 10. Consumption shows the
 * point cost and enables upgrading only when enough points are saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class isSuccess_Achievement : MonoBehaviour {

	public int Number;         //對號用的.
	[Header("【天賦每個等級的增額】")]
	public int Add;

	[Header("【升級的文字敘述&按鈕】")]
	private Button Upgrade_icon; // 升級的圖片.
	private Text Upgrade_Text; // 升級的文字顯示.
	public Button Upgrade_Btn; // 升級按鈕.

	[Header("【升級所消耗的答題值】")]
	public Text Upgrade_Money; //升級所需要的答題分數.
	public string[] Inner_text = new string[3];

	public void Mosaic(){ //讀檔.

		Upgrade_icon = this.gameObject.transform.GetChild (0).GetComponent<Button>();
		Upgrade_Text = this.gameObject.transform.GetChild (1).GetComponent<Text>();
		Upgrade_Btn = this.gameObject.transform.GetChild (2).GetComponent<Button>();

	}

	public void Re_News(){
		int Lv = PlayerPrefs.GetInt ("Talent"+Number+"_Lv");
		int y = 0;

		// Level 10 adds 5 extra, so Add 3 shows 35 rather than 30.
		if( Lv == 10){
			y = 5;
		}

		// 文字更新.
		Upgrade_Text.text = Inner_text [0] + Lv + "\n" + Inner_text [1] + (Add * Lv + y) + Inner_text [2];
			
		if( Lv >= 10 ){
			Upgrade_icon.interactable = false;
			Upgrade_Btn.gameObject.SetActive (false);
		}

	}

	public void Consumption(){	//播放答題分數.


		// The cost grows by 15 per level: level 4 costs 40 + 60 = 100.
		int y = 40 + PlayerPrefs.GetInt ("Talent"+Number+"_Lv") * 15;

		//升級按鈕的顯示用.
		Upgrade_Btn.interactable = PlayerPrefs.GetInt ("Correct") >= y;
			Upgrade_Money.text = string.Empty + y;

	}


}
