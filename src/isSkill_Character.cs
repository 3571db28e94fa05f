/*
 * Swaps the close-up image's sprite for a hero or boss picture loaded from Resources by number;
 * for example, hero 3 loads Image/Character/Character3.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 換人與魔王登場時的角色特寫。
/// </summary>
public class isSkill_Character : MonoBehaviour
{
    public Image Character_img;

    public void Ch_img_Change(int hero)
    {
        Character_img.sprite = Resources.Load<Sprite>("Image/Character/Character" + hero);
    }

    public void BOSS_img_Change(int isMainBoss)
    {
        Character_img.sprite = Resources.Load<Sprite>("Image/Boss/Boss" + isMainBoss);
    }
}
