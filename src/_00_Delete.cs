/*
 * Destroys its own GameObject DelTime seconds after each time it is enabled.
 */
using UnityEngine;

public class _00_Delete : MonoBehaviour
{

    // 刪除物件 //

    public float DelTime; //物件生存時間

    void OnEnable()
    {
        Invoke("isDel", DelTime);
    }

    void isDel()
    {
        Destroy(gameObject);
    }

}
