/*
 * Lets the player draw with the mouse. Each left-button press spawns a Pencil object under this
 * transform, and while the button is held the newest object follows the cursor, 10 units in front
 * of the main camera. Spawned objects are kept in a list so ClearAllPencils, which also runs on
 * enable, can destroy them. ChangeText switches between the hiragana and katakana displays and
 * records the choice in H_Open.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class _14_Draw : MonoBehaviour {
    [SerializeField] GameObject Pencil;
    public isJapan_Evolution Japan_Evolution;
    public bool isPress; 

    //鉛筆項目
    List<GameObject> Pencils = new List<GameObject>(0);

    private void OnEnable()
    {
        ClearAllPencils();
    }

    private void Update()
    {
        Vector3 PenP = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);

        if (Input.GetMouseButtonDown(0))
        {
            isPress = true;
            Pencils.Add(Instantiate(Pencil, Camera.main.ScreenToWorldPoint(PenP), Quaternion.Euler(Vector3.zero), transform));
        }

        if (isPress)
        {
            // isPress only becomes true right after an Add, so the list is never empty here. The
            // press check runs first, so a new pencil moves on the same frame it appears.
            Pencils[Pencils.Count - 1].transform.position = Camera.main.ScreenToWorldPoint(PenP);
        }

        if (Input.GetMouseButtonUp(0))
        {
            isPress = false;
        }
    }

    //清除鉛筆記錄
    public void ClearAllPencils()
    {
        isPress = false;

        for (int i = 0; i < Pencils.Count; i++)
        {
            Destroy(Pencils[i]);
        }

        Pencils.Clear();

    }

    public void ChangeText()
    {
        if (Japan_Evolution.H_Open)
        {
            Japan_Evolution.R_Hiragana.gameObject.SetActive(false);
            Japan_Evolution.R_Katakana.gameObject.SetActive(true);
            Japan_Evolution.H_Open = false;
        }
        else
        {
            Japan_Evolution.R_Hiragana.gameObject.SetActive(true);
            Japan_Evolution.R_Katakana.gameObject.SetActive(false);
            Japan_Evolution.H_Open = true;
        }
    }

}
