/*
 * Runs a second monster's turns on the same pattern. Atk rolls a strength value, takes the next
 * skill from a nine-entry repeating table and starts a coroutine that attacks or buffs, writes the
 * diary and hands the turn back through Over_Trun. isReset must run before Atk to cache the
 * Monster and controllers. Two skills scale with the player's Player_Turn value at the moment they
 * fire. One skill sets this monster's own Fight flag so the next Atk gets the boosted roll, and
 * one heals the monster through negative damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _124_BeeQueen : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject Skill_Speed;
    public GameObject Skill_Army;
    public GameObject Skill_Solemn;
    public GameObject Skill_Cure;
    private float InterimStr;
    private int SkillOrder;
    /// <summary>
    /// Nine entries, with the normal attack (0) and the guard skill (1) each coming up three times
    /// per cycle.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 2, 0, 1, 0, 3, 1, 4 };

    public void isReset()
    {
        Me = this.gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;
        // A Fight flag set by Skill_Dance is spent here, giving 1.5–3.1 times Str instead of
        // 0.9–1.2.
        if (Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }
        switch (SkillTable[SkillOrder])
        {
            case 0://普通攻擊
                StartCoroutine(Normal_Atk());
                break;
            case 1://蜂后禁衛軍
                StartCoroutine(Skill_ArmyS());
                break;
            case 2://飛舞（加速＋鬥志）
                StartCoroutine(Skill_Dance());
                break;
            case 3://莊嚴懲擊
                StartCoroutine(Skill_Solemn2());
                break;
            case 4://蜂王蜜
                StartCoroutine(Skill_Cure2());
                break;
        }
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // Disabled when the following skill is a normal attack.
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }
    IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        // The crit is rolled before the wait, 0–99 against Cri_P.
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.33f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(1.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }
    IEnumerator Skill_ArmyS()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill1", 0, 0);
        BattelControl.Map_B(true);
        // Read once at the start. Player_Turn 450 gives D = 0.5, so each of the six hits deals 1.1
        // times InterimStr, 6.6 times in all before crits.
        float D = BattelControl.Player_Turn / 900f;
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);
        for (int x = 0; x < 6; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            MusicControl.SEPlay("BEE_hit");
            You.Damage(null, InterimStr * (D + 0.6f), C);
            yield return new WaitForSeconds(0.42f);
        }
        yield return new WaitForSeconds(1.3f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Dance()
    {
        Me.Anim.Play("Dance", 0, 0);
        Skill_Speed.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        MusicControl.SEPlay("BeeQueen/BQ_BeeFly");
        yield return new WaitForSeconds(1.0f);
        // Fight set here is consumed by the next Atk roll, so the following skill gets the 1.5–3.1
        // range.
        Me.Afterimage = 2;
        Me.Fight = true;
        Me.BuffRe();
        MusicControl.SEPlay("Archer/ef_entry");
        yield return new WaitForSeconds(0.4f);
        Skill_Speed.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>飛舞</color>，獲得<color=#FF0000FF>鬥志</color>與<color=#FF0000FF>加速</color>2回合!");
        BattelControl.Map_B(false);
        Me.Over_T();
        // A factor of 1.2 gives the largest next Speed among this monster's skills.
        Over_Trun(1.2f);
    }
    IEnumerator Skill_Solemn2()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true);
        // Player_Turn 250 gives D = 1, which adds 1 to both the crit window and the multiplier.
        // With Cri_P 10, the roll minus 40 crits on 0–51, 52 of 100.
        float D = BattelControl.Player_Turn / 250f;
        bool C = Random.Range(0, 100) - 40 <= (Me.Cri_P + D);
        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");
        yield return new WaitForSeconds(2.3f);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.2f);
        // A crit deals 2.8 + D times strength with the crit flag and two rounds of silence.
        // Otherwise it deals 3 + D without a crit, so the crit branch trades 0.2 of multiplier for
        // the silence.
        if (C)
        {
            You.Damage("沉默", InterimStr * (2.8f + D), true);
            You.Silence = 2;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            You.Damage(null, InterimStr * (3 + D), false);
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        yield return new WaitForSeconds(1.8f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Cure2()
    {
        Me.Anim.Play("Cure", 0, 0);
        BattelControl.Map_B(true);
        Skill_Cure.gameObject.SetActive(false);
        Skill_Cure.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_C");
        yield return new WaitForSeconds(0.8f);
        for (int x = 0; x < 5; x++)
        {
            MusicControl.SEPlay("BeeQueen/BQ_C2");
            // A negative amount passed to Damage heals. With the call after the loop, this heals
            // six times in all.
            Me.Damage(null, -Me.Poison_Damege, false);
            yield return new WaitForSeconds(0.9f);
        }
        Me.Damage(null, -Me.Poison_Damege, false);
        // The number in the diary is figured separately as ceil(Poison_Damege × 6), one per heal.
        int Cure = Mathf.CeilToInt(Me.Poison_Damege * 6);
        yield return new WaitForSeconds(1.3f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>蜂王蜜</color>，恢復<color=#FF0000FF>" + Cure + "</color>生命!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }
    public void Over_Trun(float x)
    {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun == true)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
