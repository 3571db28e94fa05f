/*
 * Runs a healer slime that attacks twice and then casts a flat heal on itself, following the
 * rotation 0,0,1. Atk rolls the turn's strength, starts either the normal attack or the heal
 * coroutine and advances the rotation. Both coroutines time their animation and sound, log to the
 * battle diary and close the turn with Me.Over_T and Over_Trun(1). isReset sets the shared
 * references and must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSlime_Green : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;

    _04_MusicControl MusicControl;

    /// <summary>
    /// Heal effect object. It is disabled and then enabled so that it replays on each cast.
    /// </summary>
    public GameObject m_Cure;

    //計算顯示攻擊數值
    float InterimStr;

    //技能順序
    int SkillOrder;
    //技能順序存取
    int[] SkillTable = new int[] { 0, 0, 1 };

    public void isReset()
    {
        Me = this.gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }
    public void Atk()
    {
        //發動技能的時候關閉下次攻擊提示
        You = BattelControl.m_Player;
        if (Me.Fight == true)
        {
            InterimStr = Me.Str * (Random.Range(1.5f, 3.1f));
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * (Random.Range(0.9f, 1.2f));
        }
        
        // A silenced slime attacks instead of healing, and the heal's slot in the rotation is
        // still used up.
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;
                case 1:
                    StartCoroutine(Skill_Cure());
                    break;
            }
        }
        else
        {
            //沉默
            StartCoroutine(Normal_Atk());
        }

        SkillOrder++;
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }
        // Only the heal entry makes the button interactable, so it is enabled once the turn before
        // each heal ends.
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }
    /// <summary>
    /// 普通攻擊
    /// </summary>
    /// <returns></returns>
    IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0f);
        int Your_Hp = You.HP;

        bool C = false;
        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            C = true;
        }
        yield return new WaitForSeconds(.35f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("Slime/Attack");
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    /// <summary>
    /// 技能1-治癒術LV1
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_Cure()
    {
        BattelControl.Map_B(true);
        //發動動畫
        m_Cure.gameObject.SetActive(false);
        m_Cure.gameObject.SetActive(true);
        yield return new WaitForSeconds(.2f);
        // The heal passes a fixed -99 through the monster's own Damage path whatever its maximum
        // HP, and the diary always reports 99.
        Me.Damage(null, -99, false);
        MusicControl.SEPlay("Cure");
        yield return new WaitForSeconds(1.1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>Lv1治癒術</color>，恢復<color=#FF0000FF>99</color>生命!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1);
    }

    public void Over_Trun(float x)
    {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0f;
        BattelControl.Full_Goal = false;

        //BOSS關扣到暈就恢復執行技能
        if (BattelControl.isMonster_Stun == true)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }

}
