/*
 * Runs the talent upgrade page. Awake numbers its first eight children 1 to 8 and caches their
 * parts, and OnEnable refreshes every row and the points label. isUpgrade spends points, raises
 * one saved level, then refreshes every cost button.
 */
using UnityEngine;
using UnityEngine.UI;

public class isSuccess_Page : MonoBehaviour {

	public _04_MusicControl MusicControl;

	public Text Correct; // 答題值.
	public GameObject Up_SE;

	isSuccess_Achievement[] Achievement = new isSuccess_Achievement[8];

	void Awake(){
		for ( int i = 0 ; i < 8 ; i++ ){
			Achievement[i] = this.gameObject.transform.GetChild (i).GetComponent<isSuccess_Achievement>();
			Achievement[i].Mosaic();
			Achievement[i].Number = i+1;
		}
	}

	void OnEnable(){

		ReCorrect ();
		this.gameObject.transform.localPosition = new Vector3 (0,-300,0);
		for( int i = 0 ; i < 8 ; i++ ){
			Achievement[i].Re_News();
			Achievement[i].Consumption();
		}

	}		

	/// <summary>
	/// x is the 1-based talent number, and the cost uses the level before the increment. No balance
	/// check happens here; Consumption sets the button's interactable state from the saved points.
	/// </summary>
	public void isUpgrade(int x){

		string name = "Talent" + x + "_Lv";
		int y = 40 + PlayerPrefs.GetInt (name) * 15;
		if( PlayerPrefs.GetInt (name) < 10){
			PlayerPrefs.SetInt ("Correct",PlayerPrefs.GetInt ("Correct") - y);
			PlayerPrefs.SetInt (name, PlayerPrefs.GetInt (name) + 1);	
			Achievement [x-1].Re_News ();

			MusicControl.SEPlay("Hearthstone");
			print ("升級!!");

			// The effect copy is parented under the upgraded row's button, then reset to its local
			// origin and unit scale.
			GameObject Up = GameObject.Instantiate(Up_SE);
			Up.transform.SetParent(Achievement [x-1].Upgrade_Btn.transform);
			Up.transform.localPosition = Vector3.zero;
			Up.transform.localScale = Vector3.one;
			Up.SetActive (true);
		}

		for( int i = 0 ; i < 8 ; i++ ){
			Achievement[i].Consumption();
		}

		ReCorrect ();
	
	}		

	public void ReCorrect(){

		Correct.text = "點數 " + PlayerPrefs.GetInt ("Correct");

	}
}
