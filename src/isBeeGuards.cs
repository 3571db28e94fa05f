/*
 * Runs one turn of a poison-stinging monster. Atk rolls attack strength, takes the next entry of a
 * seven-step rotation and starts either a normal attack or a sting skill. The sting entry branches
 * on the player's state: an already poisoned player gets a burst that consumes all poison, and any
 * other player gets a sting that may apply fresh poison. Each coroutine lands damage over timed
 * waits, records the total HP lost in the battle diary and finishes with Me.Over_T and Over_Trun.
 * isReset must run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isBeeGuards : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;

    _04_MusicControl MusicControl;

    //計算顯示攻擊數值
    float InterimStr;

    //特效
    public GameObject Skill_Stinger, Skill_Explosion;

    //技能順序
    int SkillOrder;
    //技能順序存取
    int[] SkillTable = new int[] { 0, 1, 0, 0, 1 ,1,0};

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
                    StartCoroutine(M_Atk());
                    break;
                case 1:
                    // Poison above zero turns this entry into the burst; a poison of 0 or less
                    // gives the sting instead.
                    if (You.Poison > 0)
                    {
                        StartCoroutine(M_Poison_explosion());
                    }
                    else
                    {
                        StartCoroutine(M_Stinger());
                    }
                    break;
            }
        }
        else
        {
            //沉默
            StartCoroutine(M_Atk());
        }
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }
        // With the rotation 0,1,0,0,1,1,0 the button is enabled only when the coming entry is a
        // sting. The last entry wraps to index 0, a normal attack.
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }
    /// <summary>
    /// 普通攻擊
    /// </summary>
    /// <returns></returns>
    IEnumerator M_Atk()
    {
        Me.Anim.Play("Atk", 0, 0f);
        // The diary reports Your_Hp minus the current HP, so the logged figure is the HP actually
        // lost rather than the strength passed to Damage.
        int Your_Hp = You.HP;

        bool C = false;
        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            C = true;
        }
        yield return new WaitForSeconds(.3f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }
    /// <summary>
    /// 技能一-毒尾刺
    /// </summary>
    /// <returns></returns>
    IEnumerator M_Stinger()
    {
        Me.Anim.Play("Skill", 0, 0f);
        BattelControl.Map_B(true);
        int Your_Hp = You.HP;
        bool C = false;
        // Half of all stings poison. The same flag is passed as the critical flag, so a poisoning
        // sting is also a critical one.
        if (Random.Range(0, 2) == 0)
        {
            C = true;
        }
        // Integer Random.Range excludes its upper bound, so poison lasts 5, 6 or 7 turns. It
        // replaces any earlier Poison value rather than adding to it.
        int YourP = Random.Range(5, 8);
        Skill_Stinger.gameObject.SetActive(false);
        yield return new WaitForSeconds(.3f);
        Skill_Stinger.gameObject.SetActive(true);
        if (C)
        {
            You.Damage("中毒", InterimStr * 0.6f, C);
            You.Poison = YourP;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>毒尾刺</color>，造成<color=#FF0000FF>中毒</color>" + YourP + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            // Both sting branches pass 0.6 of this turn's strength; strength 20 passes 12.
            You.Damage(null, InterimStr * 0.6f, C);
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>毒尾刺</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        MusicControl.SEPlay("Poison_A");
        yield return new WaitForSeconds(1f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    /// <summary>
    /// 技能二-劇毒爆裂
    /// </summary>
    /// <returns></returns>
    IEnumerator M_Poison_explosion()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill2", 0, 0f);
        BattelControl.Map_B(true);
        // The bonus is taken from the poison count before any hit lands: strength 20 with 3 poison
        // gives 20 × 4 = 80.
        float DM = InterimStr * (1 + You.Poison);
        bool C = false;

        if (Random.Range(0, 100) <= Me.Cri_P)
        {
            C = true;
        }

        Skill_Explosion.gameObject.SetActive(false);
        Skill_Explosion.gameObject.SetActive(true);
        MusicControl.SEPlay("A515");

        yield return new WaitForSeconds(0.4f);
        // Four plain hits of this turn's strength come first, then the poison-scaled hit. With the
        // numbers above, that is 20 four times and then 80, all summed into one diary line.
        for (int x = 0; x < 4; x++)
        {
            You.Damage(null, InterimStr, false);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(0.3f);

        You.Damage(null, DM, C);
        // Poison is cleared after the burst, so the next sting entry falls back to the plain sting
        // until poison is applied again.
        You.Poison = 0;
        You.BuffRe();
        MusicControl.SEPlay("Poison_A");
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>劇毒爆裂</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.7f);
    }

    public void Over_Trun(float x)
    {
        // The sting returns 0.9 and the burst 0.7 of agility, rounded up: Agi 30 gives 27 and 21.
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
