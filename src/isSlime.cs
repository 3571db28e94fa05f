/*
 * Gives a basic monster a single action. Every turn, Atk rolls attack strength, starts the attack
 * animation and runs one timed hit on the player, then the hit logs the HP lost and ends the turn
 * through Me.Over_T and Over_Trun. It has no rotation and no silence check, and it leaves the
 * next-attack button alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSlime : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;

    _04_MusicControl MusicControl;

    //計算顯示攻擊數值
    float InterimStr;
    
    public void isReset()
    {
        Me = this.gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }
    public void Atk()
    {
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
        Me.Anim.Play("Atk", 0, 0f);
        StartCoroutine(M_Atk());
    }
    IEnumerator M_Atk()
    {
        int Your_Hp = You.HP;
        bool C = false;
        // Subtracting 15 widens the critical range: with Cri_P 10, rolls 0 to 25 crit, which is 26
        // of the 100 values.
        if (Random.Range(0, 100) - 15 <= Me.Cri_P)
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
