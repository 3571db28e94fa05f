/*
 * Places a value label at a random offset and, recoveryTime seconds after each enable, either
 * hands the object to the _01_ClickSakura component on the object named GameControl (when isRe is
 * set) or destroys it.
 */
using UnityEngine;

using UnityEngine.UI; //引用介面

public class _02_Sakura : MonoBehaviour {

    //--// 物件到時間移除 //--//

    public bool isRe; //回鏇櫻
    public float recoveryTime; //時間到消失

    private float _timer;

    void OnEnable()
    {
        // Timing starts at enable, so a recycled object gets the full recoveryTime again.
        _timer = Time.time;

        //隨機生成數值文字區域
        HPText.gameObject.transform.localPosition =
            new Vector3(Random.Range(-0.3f, 0.4f),
                        Random.Range(-0.6f, 1f),
                        0);
    }

    //--// 數值文字 //--//

    public Text HPText;

    public void Rewrite(string Ex, int HPBlood) //依照數值文字
    {
        // The number goes on the first line and Ex on the line below it.
        HPText.text = HPBlood + "\n" + Ex;
    }

    public void Rewrite2(int HPBlood) //治療用途
    {
        HPText.text = "<size=17>+</size>" + HPBlood;
    }

    //--//

    void Update()
    {
        if(Time.time > _timer + recoveryTime)
        {
            if (isRe)
            {
                GameObject.Find("GameControl").GetComponent<_01_ClickSakura>().Recovery(gameObject);
            }

            else
            {    
                Destroy(gameObject);
            }
        }
    }
}
