/*
 * Runs the turns of a monster that deals no damage. A two-step rotation alternates a hardening
 * skill, which grants the monster two turns of shield, with a moult that restores a share of its
 * maximum HP. A silenced pupa only logs the skipped turn and ends it at once. Each skill times its
 * effect and sound, logs the outcome and ends through Me.Over_T and Over_Trun(1).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isPupa : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;

    _04_MusicControl MusicControl;

    public GameObject m_Def, m_Cure;

    //技能順序
    int SkillOrder;
    //技能順序存取
    int[] SkillTable = new int[] { 1,2 };


    public void isReset()
    {
        Me = this.gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }
    public void Atk()
    {
        //發動技能的時候關閉下次攻擊提示
        if (Me.Fight == true)
        {
            // Any first-strike Fight flag is simply cleared, since no attack strength is rolled
            // here.
            Me.Fight = false;
        }

        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 1:
                    StartCoroutine(Skill_Def());
                    break;
                case 2:
                    StartCoroutine(Skill_Cure());
                    break;
            }
        }
        else
        {
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "被沉默且不會攻擊，跳過回合!");
            Me.Over_T();
            Over_Trun(1);
        }

        SkillOrder++;
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }
        // Neither rotation entry is 0, so the next-attack button is always left interactable after
        // a pupa turn.
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }
    /// <summary>
    /// 堅硬外皮
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_Def()
    {
        BattelControl.Map_B(true);
        //發動動畫
        m_Def.gameObject.SetActive(false);
        m_Def.gameObject.SetActive(true);
        yield return new WaitForSeconds(.2f);
        MusicControl.SEPlay("GodShield");
        // The shield count is set rather than added, so recasting while shielded restarts it at 2.
        Me.GodShield = 2;
        Me.BuffRe();
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>堅硬外皮</color>，獲得<color=#FF0000FF>堅盾</color>2回合!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1);
    }

    /// <summary>
    /// 修復蛻皮
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_Cure()
    {
        BattelControl.Map_B(true);
        // Maximum HP times a negative fraction of size 0.09 to 0.12, rounded toward zero by
        // CeilToInt: MaxHP 205 at 0.1 gives -20.5, stored as -20.
        int Cu = Mathf.CeilToInt(Me.MaxHP * Random.Range(-0.09f, -0.12f));
        //發動動畫
        m_Cure.gameObject.SetActive(false);
        m_Cure.gameObject.SetActive(true);
        yield return new WaitForSeconds(.2f);
        // The negative amount goes through the monster's own Damage path, with no tag and no
        // critical.
        Me.Damage(null, Cu, false);
        MusicControl.SEPlay("Cure");
        yield return new WaitForSeconds(1f);
        // Cu is negative here, so the logged amount is its negation.
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>蛻皮修復</color>，恢復<color=#FF0000FF>" + (-Cu) + "</color>生命!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1);
    }

    public void Over_Trun(float x)
    {
        // Every pupa action passes 1, so its speed is reset to its plain agility.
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
