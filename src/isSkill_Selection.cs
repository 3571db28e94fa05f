/*
 * Fills the three skill labels from the language tables for the given hero, and enables the skill
 * buttons only while the player has no Silence.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能選單：依出戰角色顯示三個技能名稱，沉默時只能普通攻擊。
/// </summary>
public class isSkill_Selection : MonoBehaviour
{
    public GameControl GameControl;
    public Text[] Skill_Name = new Text[3];
    public Button[] Skill_Btn = new Button[3];

    public void Judge_Skill(int hero)
    {
        // Each hero owns six consecutive table slots, one for each language value, so hero 2 with
        // language 1 reads index 7.
        int Number = (hero - 1) * 6 + PlayerPrefs.GetInt("Player_Language");
        Skill_Name[0].text = string.Empty + GameControl.Language.Skill_1_Name[Number];
        Skill_Name[1].text = string.Empty + GameControl.Language.Skill_2_Name[Number];
        Skill_Name[2].text = string.Empty + GameControl.Language.Skill_3_Name[Number];
        for (int i = 0; i < 3; i++)
        {
            // A Silence of 1 or more greys out all three buttons together.
            Skill_Btn[i].interactable = GameControl.BT.m_Player.Silence < 1;
        }
    }
}
