/*
 * Runs one monster's turn from a nine-entry repeating table of three moves. The moves are a plain
 * blow, a double-strength punch that may stun the player, and a two-hit wave that sets Freeze. Atk
 * rolls strength, starts the chosen coroutine and advances the table. Each coroutine plays effects
 * on timers, damages the player, logs the HP lost and ends with Me.Over_T and Over_Trun. The plain
 * blow and the punch pass factor 0.9 to Over_Trun, the wave 1. isReset must run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isIceGiant : MonoBehaviour
{
    private Monster Me;

    private _07_BattelControl BattelControl;

    private isPlayer_All You;

    private _04_MusicControl MusicControl;

    public GameObject Atk_SE;

    public GameObject IG_Wave;

    private float InterimStr;

    private int SkillOrder;

    /// <summary>
    /// Codes are 0 for Normal_Atk, 1 for Skill_Punch and 2 for Skill_Wave, giving three punches and
    /// two waves per nine turns.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 2, 0, 1, 0, 0, 2, 1 };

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
            // A pending Fight gives a single 1.5 to 3.1 times roll and is cleared.
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

        // When silenced, a plain attack runs instead of the entry, and the table still advances.
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;

                case 1:
                    StartCoroutine(Skill_Punch());
                    break;

                case 2:
                    StartCoroutine(Skill_Wave());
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

        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    private IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0f);
        int Your_Hp = You.HP;
        // Crit is decided before the 1 s wind-up, so the roll is fixed when the animation starts.
        bool Crit4 = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(1f);
        MusicControl.SEPlay("w22");
        You.Damage(null, InterimStr, Crit4);
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(0.9f);
    }

    private IEnumerator Skill_Punch()
    {
        Me.Anim.Play("Atk", 0, 0f);
        BattelControl.Map_B(true);
        int Your_Hp = You.HP;
        // A 40-point bonus applies: with Cri_P 10, rolls 0 to 50 pass, which is 51 of 100. This
        // one roll both forces the crit flag and decides the stun.
        bool Crit5 = Random.Range(0, 100) - 40 <= Me.Cri_P;
        Atk_SE.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        MusicControl.SEPlay("w22");
        Atk_SE.gameObject.SetActive(true);
        // Both branches hit at twice InterimStr. Only the crit branch tags the hit, sets the
        // player stun flag and shows its marker.
        if (Crit5)
        {
            You.Damage("暈眩", InterimStr * 2f, true);
            BattelControl.isPlayer_Stun = true;
            BattelControl.P_Stun.gameObject.SetActive(true);
            MusicControl.SEPlay("_stun");
            BattelControl.m_BattelNote.SaveDiary(
                Me.Name_Monster
                + "對你施展<color=#A43BF2FF>狂擊之拳</color>，造成<color=#FF0000FF>暈眩</color>與<color=#FF0000FF>"
                + (Your_Hp - You.HP)
                + "</color>傷害!"
            );
        }
        else
        {
            You.Damage(null, InterimStr * 2f, false);
            BattelControl.m_BattelNote.SaveDiary(
                Me.Name_Monster
                + "對你施展<color=#A43BF2FF>狂擊之拳</color>，造成<color=#FF0000FF>"
                + (Your_Hp - You.HP)
                + "</color>傷害!"
            );
        }

        yield return new WaitForSeconds(1.5f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    private IEnumerator Skill_Wave()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill", 0, 0f);
        BattelControl.Map_B(true);
        // Two independent crit rolls are made up front, one for each wave hit.
        bool CC = Random.Range(0, 100) <= Me.Cri_P;
        bool C2 = Random.Range(0, 100) <= Me.Cri_P;
        IG_Wave.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        MusicControl.SEPlay("w22");
        IG_Wave.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        MusicControl.SEPlay("hitwave");
        // Each hit is 1.6 times InterimStr, 3.2 times in total before crits. Freeze is set only
        // after the second hit.
        You.Damage(null, InterimStr * 1.6f, CC);
        yield return new WaitForSeconds(0.15f);
        MusicControl.SEPlay("hitwave");
        You.Damage(null, InterimStr * 1.6f, C2);
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>霜凍衝擊波</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }

    public void Over_Trun(float x)
    {
        // Speed is Agi times the factor, rounded up: Agi 30 after a punch (0.9) gives 27.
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
