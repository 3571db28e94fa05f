/*
 * Drives one monster's turns in battle. Each call to Atk rolls a strength value, picks the next
 * skill from a fixed repeating table and starts a coroutine that plays its effects, damages the
 * current player, writes the battle diary and closes the turn through Over_Trun. isReset must run
 * first, because it caches the Monster and controller references that every other method uses. Atk
 * stores the target and the rolled strength in fields that the running coroutine reads later, so
 * the two share state across frames. Skills that poison, freeze, silence or swap the player's
 * character set flags on the player object and then call BuffRe.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _123_Demona : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject m_Attack;
    public GameObject Go;
    public GameObject m_Virus;
    public GameObject m_Lightning;
    public GameObject m_Night;
    /// <summary>
    /// Rolled once per turn in Atk and read by whichever skill coroutine Atk starts. Each skill
    /// scales it by its own factor.
    /// </summary>
    private float InterimStr;
    /// <summary>
    /// Index into SkillTable of the skill to use next. It starts at 0 and goes back to 0 after the
    /// last entry.
    /// </summary>
    private int SkillOrder;
    /// <summary>
    /// Repeating order of the skill ids handled by the switch in Atk. With 11 entries, the cycle
    /// repeats every 11 turns.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 2, 3, 1, 4, 0, 2, 0, 4, 3 };

    public void isReset()
    {
        // Must be called before Atk, because every cached reference here is null until then.
        Me = this.gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        // Read again each turn so the coroutines hit whichever character is fighting now.
        You = BattelControl.m_Player;
        // A pending Fight flag boosts one attack to 1.5–3.1 times Str and is then cleared.
        // Otherwise the roll is 0.9–1.2 times Str, so Str 100 gives 150–310 against 90–120.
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
            case 0://普通攻擊（3次）
                StartCoroutine(Normal_Atk());
                break;
            case 1://靈魂枷鎖
                StartCoroutine(Skill_Chain());
                break;
            case 2://黑噬菌（中毒）
                StartCoroutine(Skill_Virus());
                break;
            case 3://囚禁酷刑（你中毒時傷害提高）
                StartCoroutine(Skill_Lightning());
                break;
            case 4://黑夜恐懼（緩速＋沉默，並迫你換角色）
                StartCoroutine(Skill_Night());
                break;
        }
        // After index 10 the order goes back to 0, so the cycle restarts with a normal attack.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The next-attack control is disabled exactly when the upcoming entry is 0, a normal
        // attack. For example, it becomes non-interactable right after the wrap above.
        BattelControl.m_NextAttack.interactable=(!(SkillTable[SkillOrder] == 0));
    }
    IEnumerator Normal_Atk()
    {
        // Turning the object off and on again restarts the effect even if it is still active from
        // the last use.
        m_Attack.gameObject.SetActive(false);
        m_Attack.gameObject.SetActive(true);
        // Three hits of 0.33 each add up to 0.99 of the rolled strength, and each hit has its own
        // crit roll.
        float NewAtk = InterimStr * 0.33f;
        MusicControl.SEPlay("Soul/Soulstrike_3");
        // HP is recorded before any hit, so the diary shows the total lost over all hits.
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.51f);
        for (int x = 0; x < 3; x++)
        {
            // Random.Range(0, 100) gives 0–99, so Cri_P 10 crits on 11 of 100 rolls.
            You.Damage(null, NewAtk, (Random.Range(0, 100) <= Me.Cri_P));
            yield return new WaitForSeconds(0.12f);
        }
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        // Every skill calls Me.Over_T before Over_Trun, and both run after the diary entry.
        Me.Over_T();
        Over_Trun(1);
    }
    IEnumerator Skill_Chain()
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        // The crit is decided once, before the hits, and applies only to the last one. Subtracting
        // 40 widens the window, so Cri_P 10 crits on rolls 0–50, 51 of 100.
        bool C = Random.Range(0, 100) - 40 <= Me.Cri_P;
        // The per-hit multiplier is the smaller of 0.4 and Your_Hp / You.MaxHP.
        float NewAtk = InterimStr * Mathf.Min(0.4f, Your_Hp / You.MaxHP);
        Go.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        // Three plain hits follow, then a fourth at triple strength, for six times NewAtk in all.
        You.Damage(null, NewAtk, false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.15f);
        You.Damage(null, NewAtk, false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.25f);
        You.Damage(null, NewAtk, false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.65f);
        You.Damage(null, NewAtk * 3, C);
        MusicControl.SEPlay("Demona/Chain");
        MusicControl.SEPlay("Demona/D_HA");
        yield return new WaitForSeconds(1.7f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>靈魂枷鎖</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Virus()
    {
        Me.Anim.Play("Skill1", 0, 0);
        int Your_Hp = You.HP;
        // Poison length grows with the fighting hero's Atk: Atk 35 gives 6 + ceil(3.5) = 10 turns.
        int PoisonT = 6 + Mathf.CeilToInt(BattelControl.m_Player.isFight_Hero.Atk * 0.1f);
        BattelControl.Map_B(true);
        m_Virus.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        m_Virus.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("Demona/V_M2");
        yield return new WaitForSeconds(0.2f);
        MusicControl.SEPlay("Demona/D_HA2");
        float NewAtk = InterimStr * 0.6f;
        // Four hits at 0.6 each, then a full-strength hit tagged as poison before the poison
        // counter is set.
        for (int x = 0; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null, NewAtk, C);
            yield return new WaitForSeconds(0.3f);
        }
        You.Damage("中毒", InterimStr, false);
        MusicControl.SEPlay("Poison_A");
        // The counter is overwritten, not added to.
        You.Poison = PoisonT;
        You.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑噬菌</color>，造成<color=#FF0000FF>中毒</color>" + PoisonT + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Lightning()
    {
        Me.Anim.Play("Skill2", 0, 0);
        int Your_Hp = You.HP;
        m_Lightning.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(0.2f);
        MusicControl.SEPlay("Demona/D_HA");
        yield return new WaitForSeconds(0.8f);
        m_Lightning.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("SkullSoldier/Sk_2");
        float NewAtk = 0;
        // Poison is checked when this skill fires. In SkillTable the virus at index 2 is followed
        // directly by this skill at index 3, so the 1.5 factor applies if that poison is still
        // running. Four hits at 1.5 total 6 times InterimStr; at 0.9 they total only 3.6.
        if (You.Poison > 0)
        {
            NewAtk = InterimStr * 1.5f;
        }
        else
        {
            NewAtk = InterimStr * 0.9f;
        }
        for (int x = 0; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null, NewAtk, C);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>囚禁酷刑</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Night()
    {
        BattelControl.Map_B(true);
        m_Night.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        m_Night.gameObject.SetActive(true);
        // The player is pushed back in depth during the effect and returned to z 0 before the turn
        // ends.
        BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2, -7);
        yield return new WaitForSeconds(0.5f);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0);
        MusicControl.SEPlay("wolf_Eyes");
        MusicControl.SEPlay("Demona/D_HA2");
        You.Damage("沉默", InterimStr, false);
        // Everything after this, including the character swap, the position reset and the turn
        // hand-off, runs only if the player still has HP.
        if (You.HP > 0)
        {
            int NextPlayer = 99;
            // Heroes numbered 1 to 3 are swapped out: 1 goes to slot 1, 2 to slot 2 and 3 to slot
            // 0. Higher numbers only get the debuffs.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3)
            {
                switch (BattelControl.m_Player.isFight_Hero.Number_Player)
                {
                    case 1:
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合且亞莉亞被嚇跑了!");
                        break;
                    case 2:
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合且萊諾被嚇跑了!");
                        break;
                    case 3:
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合且夏佐被嚇跑了!");
                        break;
                }
                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                // isFight_Hero is read after ForceChange_Pos, so the sprite path and the name
                // shown follow whichever hero that call leaves fighting.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<UnityEngine.UI.Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                You.Freeze = true;
                // A Silence of 2 matches the two rounds named in the diary entries above.
                You.Silence = 2;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            else
            {
                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合，但嚇不跑BOSS角色!");
                You.Freeze = true;
                You.Silence = 2;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2, 0);
            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(1.3f);
        }
    }
    /// <summary>
    /// Ends the monster's turn. The multiplier sets the monster's next Speed as ceil(Agi × x), so
    /// Agi 45 with x 0.9 gives ceil(40.5) = 41. It then zeroes the monster turn counter, clears
    /// Full_Goal and removes any stun flag along with its icon.
    /// </summary>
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
