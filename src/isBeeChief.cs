/*
 * Drives one monster's battle turn. Atk rolls this turn's attack strength, takes the next entry of
 * a fixed rotation (normal attack, armour-piercing spear or golden shield) and starts that action
 * as a coroutine. Each coroutine runs animation, effect and sound on timers and applies its result
 * to the player or to the monster itself. It then writes a battle-diary line and hands the turn
 * back through Me.Over_T and Over_Trun. isReset must run first, because it fills the Monster,
 * battle-control and music references that every other method reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isBeeChief : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    /// <summary>
    /// Set at the start of each Atk from BattelControl.m_Player, so the coroutines act on the
    /// player captured for the current turn.
    /// </summary>
    isPlayer_All You;

    _04_MusicControl MusicControl;

    //計算顯示攻擊數值
    float InterimStr;

    //特效
    public GameObject Skill_Thorn, Skill_Shield;

    //技能順序
    int SkillOrder;
    //技能順序存取
    int[] SkillTable = new int[] { 0, 1, 0, 2, 1 };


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
            // A pending Fight flag makes this one attack hit hard and is then cleared. With Str 10
            // the strength lies between 15 and 31; later turns fall between 9 and 12.
            InterimStr = Me.Str * (Random.Range(1.5f, 3.1f));
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * (Random.Range(0.9f, 1.2f));
        }
        // Silence of 1 or more forces a normal attack, but SkillOrder still advances below, so the
        // skill that was due is skipped rather than delayed.
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;
                case 1:
                    StartCoroutine(Skill_Thorn_());
                    break;
                case 2:
                    StartCoroutine(Skill_Shield_());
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
        // After wrapping, SkillOrder points at the next turn's entry, and the next-attack button
        // is interactable only when that entry is a skill rather than 0. SkillOrder starts at 0,
        // so the first turn is a normal attack.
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
        // Integer Random.Range returns 0 to 99, so a Cri_P of 10 crits on 11 of the 100 values.
        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            C = true;
        }
        yield return new WaitForSeconds(.5f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    /// <summary>
    /// 技能1-摧甲軍槍
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_Thorn_()
    {
        Me.Anim.Play("Skill2", 0, 0f);
        BattelControl.Map_B(true);
        int Your_Hp = You.HP;
        bool C = false;
        // Half of all casts take this branch. Both branches pass double strength, but only this
        // one marks a critical, tags the hit and sets LowDef on the player.
        if (Random.Range(0, 2) == 0)
        {
            C = true;
        }
        // Turning the effect off first means enabling it again restarts it, even if it was left
        // active by the last cast.
        Skill_Thorn.gameObject.SetActive(false);
        yield return new WaitForSeconds(.3f);
        MusicControl.SEPlay("BC_TT");
        Skill_Thorn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        MusicControl.SEPlay("BEE_hit");
        if (C)
        {
            You.Damage("破盾", InterimStr * 2f, true);
            You.LowDef = true;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>摧甲軍槍</color>，造成<color=#FF0000FF>破盾</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            You.Damage(null, InterimStr * 2f, false);
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>摧甲軍槍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        yield return new WaitForSeconds(1f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    /// <summary>
    /// 技能二-黃金甲
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_Shield_()
    {
        Me.Anim.Play("Skill2", 0, 0f);
        BattelControl.Map_B(true);
        Skill_Shield.gameObject.SetActive(false);
        yield return new WaitForSeconds(.3f);
        Skill_Shield.gameObject.SetActive(true);
        MusicControl.SEPlay("GodShield");
        Me.GodShield = 2;
        Me.BuffRe();
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>黃金甲</color>，獲得<color=#FF0000FF>堅盾</color>2回合!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.7f);
    }

    public void Over_Trun(float x)
    {
        // Next speed is agility times the action's factor, rounded up: Agi 25 with 0.9 gives 22.5,
        // stored as 23, and with the shield's 0.7 gives 17.5, stored as 18.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        // Resets the turn counter and goal flag held by the battle control, and ends any monster
        // stun while hiding its indicator.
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
