/*
 * Drives a frost monster's turn from the rotation 0,1,0,2,0: normal attacks on alternate turns,
 * broken up by a self speed buff and a freezing strike. Atk rolls this turn's strength and starts
 * the coroutine for the current entry. Every coroutine times its animation, effect and sound,
 * writes the diary and ends the turn with Me.Over_T, then Over_Trun(1), so no action here changes
 * the agility factor. isReset must fill the shared references first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSlime_Blue : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;

    _04_MusicControl MusicControl;

    /// <summary>
    /// Effect objects for the speed buff and the frost strike. Each is switched off before it is
    /// enabled again, so it replays on every cast.
    /// </summary>
    public GameObject SpeedUP, FrostShock;

    //計算顯示攻擊數值
    float InterimStr;

    //技能順序
    int SkillOrder;
    //技能順序存取
    int[] SkillTable = new int[] { 0, 1, 0, 2, 0 };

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
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;
                case 1:
                    StartCoroutine(Skill_SpeedUP());
                    break;
                case 2:
                    StartCoroutine(Skill_FrostShock());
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
        // The rotation ends on 0 and restarts on 0, so two normal attacks come in a row at each
        // wrap.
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
    /// 技能1-雪球滾動
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_SpeedUP()
    {
        BattelControl.Map_B(true);
        //發動動畫
        SpeedUP.gameObject.SetActive(false);
        SpeedUP.gameObject.SetActive(true);
        MusicControl.SEPlay("Archer/ef_entry");
        yield return new WaitForSeconds(.3f);
        // Afterimage is set to 2 rather than added, matching the two turns named in the diary.
        Me.Afterimage = 2;
        Me.BuffRe();
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>雪球滾動</color>，獲得加速2回合!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1);
    }
    /// <summary>
    /// 技能2-冰霜衝擊
    /// </summary>
    /// <returns></returns>
    IEnumerator Skill_FrostShock()
    {
        BattelControl.Map_B(true);
        //發動動畫
        FrostShock.gameObject.SetActive(false);
        // The frost effect stays hidden through the wind-up and appears only as the blow lands,
        // 0.5 seconds after the skill starts.
        yield return new WaitForSeconds(.15f);

        Me.Anim.Play("Atk", 0, 0f);
        int Your_Hp = You.HP;
        
        bool C = false;
        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            C = true;
        }
        yield return new WaitForSeconds(.35f);
        FrostShock.gameObject.SetActive(true);
        // The strike uses 1.4 times this turn's strength and may crit: strength 20 passes 28.
        You.Damage(null, InterimStr * 1.4f, C);
        MusicControl.SEPlay("Slime/FrostShock");
        // Freeze is a plain flag, so a strike that lands while it is already set leaves it
        // unchanged.
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰霜衝擊</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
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
