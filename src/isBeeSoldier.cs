/*
 * Plays one turn of a stabbing monster that mixes normal attacks with a two-hit combo through a
 * five-step rotation. Atk sets this turn's attack strength and player reference, then starts the
 * chosen coroutine. Each coroutine times its animation, sound and damage, logs the player's total
 * HP loss and passes the turn back through Me.Over_T and Over_Trun. isReset has to be called
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class isBeeSoldier : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;

    _04_MusicControl MusicControl;

    //計算顯示攻擊數值
    float InterimStr;

    /// <summary>
    /// Effect object for the combo's second stab. It is switched off at the start of the combo and
    /// on when that stab lands.
    /// </summary>
    public GameObject ComboSE;

    //技能順序
    int SkillOrder;
    //技能順序存取
    int[] SkillTable = new int[] {0,1,0,0,1 };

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
        if (Me.Silence < 1)
        {
            // A silenced soldier still advances SkillOrder, so a combo that falls on a silenced
            // turn is lost.
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;
                case 1:
                    StartCoroutine(Skill_ComboAtk());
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
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(0.6f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    /// <summary>
    /// 技能1-連刺攻擊
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_ComboAtk()
    {
        BattelControl.Map_B(true);
        Me.Anim.Play("Atk", 0, 0f);
        int Your_Hp = You.HP;
        // The second stab uses 0.6 of this turn's strength: with strength 20 the combo passes 20,
        // then 12.
        float newInterimStr = InterimStr * 0.6f;
        bool C = false;
        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            C = true;
        }
        // Each stab rolls its own critical, and only the second stab's roll decides the silence.
        bool CC = false;
        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            CC = true;
        }
        ComboSE.gameObject.SetActive(false);
        yield return new WaitForSeconds(.35f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(0.2f);
        ComboSE.gameObject.SetActive(true);
        You.Damage(null, newInterimStr, CC);
        MusicControl.SEPlay("BEE_hit");
        if (CC == true)
        {
            // A critical second stab silences the player for 2 turns, overwriting any Silence
            // already set.
            You.Silence = 2;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>連刺攻擊</color>，造成<color=#A43BF2FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>連刺攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        yield return new WaitForSeconds(0.8f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    public void Over_Trun(float x)
    {
        // A normal attack returns the full agility and the combo 0.9 of it, rounded up: Agi 15
        // gives 13.5, stored as 14.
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
