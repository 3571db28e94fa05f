/*
 * Shows only the map panel whose index equals x (0–3), stores x in nowmap, and shifts this object
 * left 50 local units per index.
 */
using UnityEngine;

public class _06_MapControl : MonoBehaviour
{
    public int nowmap;
    public GameObject[] isMap = new GameObject[4];

    public void Map_Re(int x)
    {
        nowmap = x;
        this.gameObject.transform.localPosition = new Vector3(x * -50f, 0, 0);

        for (int i = 0; i < 4; i++)
        {
            isMap[i].gameObject.SetActive(x == i);
        }
    }
}
