/*
 * Runs one monster's turn from an eight-entry repeating table of a plain bite, a two-hit tear and
 * an intimidation move. Atk rolls strength, starts the chosen coroutine and advances the table.
 * Each coroutine times its animation, sound and damage, then logs the HP the player lost. The bite
 * and tear always end with Me.Over_T and Over_Trun; the intimidation move does so only when the
 * player survives its hit. The intimidation move can force the active hero out through the player
 * object, then refresh the speed-bar sprite and name. isReset must run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isDesertWolf : MonoBehaviour
{
    private Monster Me;

    private _07_BattelControl BattelControl;

    private isPlayer_All You;

    private _04_MusicControl MusicControl;

    public GameObject Eyes;

    public GameObject Clow;

    private float InterimStr;

    private int SkillOrder;

    /// <summary>
    /// Codes are 0 for Normal_Atk, 1 for M_Tearing and 2 for M_Eyes. The tear appears three times
    /// and the intimidation twice per eight turns.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 0, 2, 0, 1, 1, 2 };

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
            // A pending Fight is used up here: one roll of 1.5 to 3.1 times Str, after which the
            // 0.9 to 1.2 rolls resume.
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;

                case 1:
                    StartCoroutine(M_Tearing());
                    break;

                case 2:
                    StartCoroutine(M_Eyes());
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

        // True when the entry for next turn is M_Tearing or M_Eyes.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    private IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0f);
        // Crit is rolled before the wind-up. The HP snapshot lets the log report the total loss
        // once the hit has landed.
        bool Crit = Random.Range(0, 100) <= Me.Cri_P;
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.5f);
        You.Damage(null, InterimStr, Crit);
        MusicControl.SEPlay("wolf_attack");
        yield return new WaitForSeconds(0.8f);
        BattelControl.m_BattelNote.SaveDiary(
            Me.Name_Monster
            + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>"
            + (Your_Hp - You.HP)
            + "</color>傷害!"
        );
        Me.Over_T();
        Over_Trun(1f);
    }

    private IEnumerator M_Tearing()
    {
        Me.Anim.Play("Atk", 0, 0f);
        BattelControl.Map_B(true);
        // Crit odds are raised by 25 points: with Cri_P 10, rolls 0 to 35 crit, which is 36 of
        // 100.
        bool Crit = Random.Range(0, 100) - 25 <= Me.Cri_P;
        int Your_Hp = You.HP;
        Clow.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Clow.gameObject.SetActive(true);
        MusicControl.SEPlay("wolf_attack");
        MusicControl.SEPlay("wlof_A");
        // One crit roll covers both hits at 1.3 times each, 2.6 times InterimStr in total.
        for (int i = 0; i < 2; i++)
        {
            You.Damage(null, InterimStr * 1.3f, Crit);
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(0.8f);
        // A critical tear also sets Fight, so the next Atk takes the boosted strength roll.
        if (Crit)
        {
            Me.Fight = true;
            Me.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(
                Me.Name_Monster
                + "對你施展<color=#A43BF2FF>撕裂</color>，獲得<color=#FF0000FF>鬥志</color>並造成<color=#FF0000FF>"
                + (Your_Hp - You.HP)
                + "</color>傷害!"
            );
        }
        else
        {
            BattelControl.m_BattelNote.SaveDiary(
                Me.Name_Monster
                + "對你施展<color=#A43BF2FF>撕裂</color>，造成<color=#FF0000FF>"
                + (Your_Hp - You.HP)
                + "</color>傷害!"
            );
        }

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    private IEnumerator M_Eyes()
    {
        Eyes.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(0.5f);
        Eyes.gameObject.SetActive(true);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0f);
        MusicControl.SEPlay("wolf_Eyes");
        // This hit is never critical. The swap and silence below apply only if the player still
        // has HP.
        You.Damage("沉默", InterimStr, false);
        if (You.HP > 0)
        {
            int NextPlayer = 99;
            // Heroes numbered 1 to 3 are forced out: 1 passes 1, 2 passes 2 and 3 passes 0 to
            // ForceChange_Pos. Numbers above 3 take the branch that only silences.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3)
            {
                switch (BattelControl.m_Player.isFight_Hero.Number_Player)
                {
                    case 1:
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>1回合且亞莉亞被嚇跑了!");
                        break;

                    case 2:
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>1回合且萊諾被嚇跑了!");
                        break;

                    case 3:
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>1回合且夏佐被嚇跑了!");
                        break;
                }

                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                // The sprite path is built from the hero number read after the swap. For example,
                // hero 2 loads Image/Speed/Player2_Speed.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                // Silence is set after ForceChange_Pos. This branch waits 3 s before the turn
                // ends, against 1.5 s in the silence-only branch.
                You.Silence = 1;
                You.BuffRe();
                yield return new WaitForSeconds(3f);
            }
            else
            {
                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>1回合，但嚇不跑BOSS角色!");
                You.Silence = 1;
                You.BuffRe();
                yield return new WaitForSeconds(1.5f);
            }

            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(0.9f);
        }
    }

    public void Over_Trun(float x)
    {
        // Speed becomes Agi times the factor, rounded up: Agi 21 with 0.9 gives 18.9, so 19. The
        // monster's turn gauge then restarts at 0.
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
