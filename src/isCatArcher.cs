/*
 * Drives one monster's turn. Atk rolls this turn's attack strength, picks a move from the fixed
 * repeating SkillTable and starts it as a coroutine: a plain shot, Skill_Repel or Skill_Rain. It
 * then advances the table. Each move plays its animation and sounds on timers, damages the current
 * player and writes the HP lost to the battle log. It then calls Me.Over_T and Over_Trun, which
 * set the monster's next speed and reset the turn gauge. isReset must run before Atk so that Me,
 * BattelControl and MusicControl are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isCatArcher : MonoBehaviour
{
    private Monster Me;

    private _07_BattelControl BattelControl;

    private isPlayer_All You;

    private _04_MusicControl MusicControl;

    public GameObject m_Repel;

    private float InterimStr;

    private int SkillOrder;

    /// <summary>
    /// Move codes per turn are 0 for Normal_Atk, 1 for Skill_Repel and 2 for Skill_Rain; the cycle
    /// repeats every nine turns.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 0, 1, 0, 2, 0, 1, 0, 2 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;
        if (Me.Fight)
        {
            // A pending Fight flag gives one boosted roll of 1.5 to 3.1 times Str and is then
            // cleared. For example, Str 40 rolls 60 to 124 here instead of the usual 36 to 48.
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

        // While silenced, the table entry is replaced by a plain attack, but SkillOrder still
        // advances below, so that skill is skipped rather than delayed.
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;

                case 1:
                    StartCoroutine(Skill_Repel());
                    break;

                case 2:
                    StartCoroutine(Skill_Rain());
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

        // Set from the entry that will run on the next turn: true when it is a skill (non-zero).
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    private IEnumerator Normal_Atk()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("ATK", 0, 0f);
        yield return new WaitForSeconds(0.66f);
        MusicControl.SEPlay("CatArcher/arrow");
        // The crit roll is an integer from 0 to 99, so a Cri_P of 20 crits on 21 of 100 rolls.
        You.Damage(null, InterimStr, Random.Range(0, 100) <= Me.Cri_P);
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }

    private IEnumerator Skill_Repel()
    {
        BattelControl.Map_B(true);
        m_Repel.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        // Damage scales with the player's turn gauge but never falls below InterimStr. A
        // Player_Turn of 250 gives 2.5 times; any value up to 100 gives 1 times.
        float Atk = InterimStr * Mathf.Max(1f, BattelControl.Player_Turn * 0.01f);
        int Your_Hp = You.HP;
        Me.Anim.Play("ATK", 0, 0f);
        m_Repel.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.66f);
        MusicControl.SEPlay("CatArcher/arrow");
        You.Damage("擊退", Atk, Random.Range(0, 100) <= Me.Cri_P);
        MusicControl.SEPlay("CatArcher/Cat_Repel");
        // The player's gauge is zeroed after the hit. The speed bar then slides to -140, and the
        // hero sprite is nudged and returned 0.2 s later.
        BattelControl.Player_Turn = 0f;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, -140f, 0.1f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1f, 0.1f);
        yield return new WaitForSeconds(0.2f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.1f);
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>逐退</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.7f);
    }

    private IEnumerator Skill_Rain()
    {
        BattelControl.Map_B(true);
        float new_A = InterimStr * 0.5f;
        int Your_Hp = You.HP;
        Me.Anim.Play("Rain", 0, 0f);
        yield return new WaitForSeconds(0.33f);
        // Four volleys of two half-strength hits make eight hits, four times InterimStr in total
        // before crits. Both hits of a volley share one crit roll.
        for (int i = 0; i < 4; i++)
        {
            bool CC = Random.Range(0, 100) <= Me.Cri_P;
            MusicControl.SEPlay("CatArcher/arrow");
            for (int j = 0; j < 2; j++)
            {
                You.Damage(null, new_A, CC);
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(0.13f);
        }

        // LowDef is set only after all eight hits have landed, and BuffRe is called after it.
        You.LowDef = true;
        You.BuffRe();
        yield return new WaitForSeconds(1.8f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>機關連矢</color>，造成<color=#FF0000FF>破盾</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }

    public void Over_Trun(float x)
    {
        // Next speed is Agi times the move's factor, rounded up. For example, Agi 25 after
        // Skill_Repel (0.7) gives 17.5, so 18. Monster_Turn and Full_Goal are then reset, and any
        // monster stun flag still set is cleared.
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
