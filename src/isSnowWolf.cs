/*
 * Runs one monster's turn from a nine-entry repeating table of four moves. The moves are a plain
 * bite, an intimidation move that can force the active hero out, a three-hit howl that sets
 * Freeze, and a two-hit claw whose strength depends on Freeze. Atk rolls strength, starts the
 * chosen coroutine and advances the table. Each coroutine plays effects on timers, damages the
 * player, logs the total HP lost and calls Me.Over_T and Over_Trun. The intimidation move makes
 * these calls only when the player keeps HP after its hit. isReset must run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSnowWolf : MonoBehaviour
{
    private Monster Me;

    private _07_BattelControl BattelControl;

    private isPlayer_All You;

    private _04_MusicControl MusicControl;

    public GameObject Eyes;

    public GameObject Clow;

    public GameObject IceHowling;

    public GameObject IceHowling2;

    private float InterimStr;

    private int SkillOrder;

    /// <summary>
    /// Codes are 0 for Normal_Atk, 1 for Skill_Eyes, 2 for Skill_Howling and 3 for Skill_IceClow.
    /// Every 2 is directly followed by a 3, so the claw runs on the turn after a howl.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 0, 2, 3, 0, 2, 3, 1 };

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

        // When silenced, the plain attack runs, but SkillOrder still moves on, so a silenced howl
        // turn leaves the next claw without the Freeze it would have set.
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])
            {
                case 0:
                    StartCoroutine(Normal_Atk());
                    break;

                case 1:
                    StartCoroutine(Skill_Eyes());
                    break;

                case 2:
                    StartCoroutine(Skill_Howling());
                    break;

                case 3:
                    StartCoroutine(Skill_IceClow());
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

        // True when the entry for next turn is any of the three skills.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    private IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0f);
        bool Crit = Random.Range(0, 100) <= Me.Cri_P;
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.5f);
        You.Damage(null, InterimStr, Crit);
        MusicControl.SEPlay("wolf_attack");
        yield return new WaitForSeconds(0.8f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }

    private IEnumerator Skill_Eyes()
    {
        Eyes.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(0.5f);
        Eyes.gameObject.SetActive(true);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0f);
        MusicControl.SEPlay("wolf_Eyes");
        // This hit is never critical. The hero swap and silence follow only if HP remains above 0.
        You.Damage("沉默", InterimStr, false);
        if (You.HP > 0)
        {
            int NextPlayer = 99;
            // Hero 1 maps to 1, 2 to 2 and 3 to 0 for ForceChange_Pos; higher numbers are only
            // silenced. The speed-bar sprite and player name are then reloaded from the hero
            // number now set.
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
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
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

    private IEnumerator Skill_Howling()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Howling", 0, 0f);
        BattelControl.Map_B(true);
        // Each roll gets a 33-point bonus: with Cri_P 10, rolls 0 to 43 crit, which is 44 of 100.
        bool Crit_Up1 = Random.Range(0, 100) - 33 <= Me.Cri_P;
        bool Crit_Up2 = Random.Range(0, 100) - 33 <= Me.Cri_P;
        bool Crit_Up3 = Random.Range(0, 100) - 33 <= Me.Cri_P;
        // Both effect objects are switched off first. IceHowling2 is switched on again at once,
        // and IceHowling only after 0.5 s, so each one starts over.
        IceHowling.gameObject.SetActive(false);
        IceHowling2.gameObject.SetActive(false);
        IceHowling2.gameObject.SetActive(true);
        MusicControl.SEPlay("SnowWolf/SW_SS");
        yield return new WaitForSeconds(0.5f);
        MusicControl.SEPlay("SnowWolf/SW_S");
        IceHowling.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.4f);
        // The first hit is full strength and sets Freeze. The next two hits are 0.7 times each,
        // 2.4 times InterimStr in all.
        You.Damage("緩速", InterimStr, Crit_Up1);
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(0.4f);
        You.Damage(null, InterimStr * 0.7f, Crit_Up2);
        yield return new WaitForSeconds(0.4f);
        You.Damage(null, InterimStr * 0.7f, Crit_Up3);
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>吹雪</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }

    private IEnumerator Skill_IceClow()
    {
        Me.Anim.Play("Atk", 0, 0f);
        BattelControl.Map_B(true);
        int Your_Hp = You.HP;
        bool C2 = Random.Range(0, 100) <= Me.Cri_P;
        bool C3 = Random.Range(0, 100) <= Me.Cri_P;
        // Freeze is read once at the start: 1.6 times when set, 0.8 otherwise. With InterimStr 50,
        // each of the two hits carries 80 or 40.
        float NewAtk = You.Freeze ? InterimStr * 1.6f : InterimStr * 0.8f;
        Clow.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Clow.gameObject.SetActive(true);
        MusicControl.SEPlay("wolf_attack");
        MusicControl.SEPlay("SnowWolf/SW_H");
        You.Damage(null, NewAtk, C2);
        yield return new WaitForSeconds(0.5f);
        You.Damage(null, NewAtk, C3);
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰晶爪</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }

    public void Over_Trun(float x)
    {
        // Speed is Agi times the move factor, rounded up: 0.8 after the howl turns Agi 24 into
        // 19.2, so 20. The gauge then resets, and any monster stun flag is cleared.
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
