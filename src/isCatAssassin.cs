/*
 * Runs one monster's turn from a five-entry repeating table of a four-hit plain attack and a
 * self-buff, Skill_CatGrass. Atk rolls strength, adds the flat Lasting bonus, starts the chosen
 * coroutine and advances the table. Each coroutine plays its effects on timers, applies its
 * result, logs it and ends with Me.Over_T and Over_Trun. Lasting grows by 10 every time the buff
 * runs and is reset only by isReset, which must run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isCatAssassin : MonoBehaviour
{
    private Monster Me;

    private _07_BattelControl BattelControl;

    private isPlayer_All You;

    private _04_MusicControl MusicControl;

    public GameObject CA_T_SE;

    public GameObject CA_G;

    private float InterimStr;

    /// <summary>
    /// A flat strength bonus added to every attack roll. It rises by 10 per Skill_CatGrass and is
    /// zeroed in isReset.
    /// </summary>
    private int Lasting;

    private int SkillOrder;

    private int[] SkillTable = new int[] { 0, 1, 0, 1, 0 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
        Lasting = 0;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;
        if (Me.Fight)
        {
            // Lasting is added after the random multiply, not scaled by it: Lasting 20, Str 40 and
            // a roll of 1.0 give 60.
            InterimStr = Lasting + Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Lasting + Me.Str * Random.Range(0.9f, 1.2f);
        }

        // When silenced, a plain attack runs in place of the entry, and SkillOrder still advances.
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;

                case 1:
                    StartCoroutine(Skill_CatGrass());
                    break;
            }
        }
        else
        {
            StartCoroutine(Normal_Atk());
        }

        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }

        // True when the entry for next turn is Skill_CatGrass.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    private IEnumerator Normal_Atk()
    {
        int Your_Hp = You.HP;
        // Strength is split over four hits, each with its own crit roll. With InterimStr 60, each
        // hit carries 15.
        float NewAtk = InterimStr * 0.25f;
        Me.Anim.Play("ATK", 0, 0f);
        CA_T_SE.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        MusicControl.SEPlay("CatAssassin/CA_NA");
        CA_T_SE.gameObject.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            You.Damage(null, NewAtk, Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.13f);
        }

        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }

    private IEnumerator Skill_CatGrass()
    {
        Me.Anim.Play("Skill", 0, 0f);
        BattelControl.Map_B(true);
        // The branch is rolled once at the start: a roll of 0 to 99 that is 25 or less, which is
        // 26 of 100 cases.
        bool Di = Random.Range(0, 100) <= 25;
        CA_G.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        CA_G.gameObject.SetActive(true);
        MusicControl.SEPlay("CatAssassin/CA_SS");
        // Sets Fight so that the monster's next Atk takes the 1.5 to 3.1 strength roll.
        Me.Fight = true;
        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("CatAssassin/Puru");
        yield return new WaitForSeconds(0.2f);
        // Passes a negative amount of 30 to the monster's own Damage.
        Me.Damage(null, -30f, false);
        // One branch sets the monster stun flag and shows its marker; the other sets Afterimage to
        // 1. Both then receive the Lasting increase.
        if (Di)
        {
            BattelControl.isMonster_Stun = true;
            BattelControl.M_Stun.gameObject.SetActive(true);
            MusicControl.SEPlay("_stun");
            BattelControl.m_BattelNote.SaveDiary(
                Me.Name_Monster
                + "施展<color=#A43BF2FF>貓草嗑爆</color>，獲得<color=#FF0000FF>鬥志</color>、攻擊力永久加10並恢復<color=#FF0000FF>30</color>生命!"
            );
        }
        else
        {
            Me.Afterimage = 1;
            BattelControl.m_BattelNote.SaveDiary(
                Me.Name_Monster
                + "施展<color=#A43BF2FF>貓草嗑爆</color>，獲得<color=#FF0000FF>鬥志</color>、<color=#FF0000FF>加速</color>1回合並恢復<color=#FF0000FF>30</color>生命!"
            );
        }

        Lasting += 10;
        Me.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.2f);
    }

    public void Over_Trun(float x)
    {
        // Next speed is Agi times the factor, rounded up: Agi 30 after the buff (1.2) gives 36.
        // Monster_Turn and Full_Goal are then reset, and any monster stun flag still set is
        // cleared.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0f;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
