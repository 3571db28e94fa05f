/*
 * Drives one monster's turn in battle. Atk picks the next move from a fixed repeating skill table,
 * scales the monster's Str into a damage value for this turn, and starts a coroutine. The
 * coroutine plays effects and sounds, hits the current player on a timer, and writes the HP lost
 * to the battle log. Every coroutine that finishes calls Me.Over_T and then Over_Trun, which sets
 * the monster's next speed and hands the turn back through fields on BattelControl. isReset must
 * run before Atk, because it caches the Monster, BattelControl and MusicControl references that
 * all coroutines use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _129_Demona : MonoBehaviour {
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;
    _04_MusicControl MusicControl;

    public GameObject m_Attack, Go, m_Virus, m_Lightning, m_Night;
    /// <summary>
    /// Damage base for the current move; Atk rewrites it every turn before any coroutine reads it.
    /// </summary>
    float InterimStr;

    /// <summary>
    /// Index into SkillTable of the move the next Atk call uses; it wraps to 0 after the last
    /// entry.
    /// </summary>
    int SkillOrder;
    /// <summary>
    /// Repeating order of 11 moves: 0 plain attack, 1 chain, 2 virus, 3 lightning, 4 night. Each 3
    /// entry comes after a 2 entry, so Lightning's doubled damage can apply while the Virus poison
    /// is still active.
    /// </summary>
    int[] SkillTable = { 0, 1, 2, 3, 1, 4, 0, 2, 0, 4, 3 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
		// Fetched on every call rather than cached in isReset, so each move hits whatever m_Player
		// is at that moment.
		You = BattelControl.m_Player;

        // With Fight set, the roll is 1.5–3.1 times Str; otherwise it is 0.9–1.2 times. Fight is
        // then cleared, so the boost covers one move only. Example: Str 100 with Fight gives
        // 150–310.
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
            case 0:
                StartCoroutine(Normal_Atk());
                break;
            case 1:
                StartCoroutine(Skill_Chain());
                break;
            case 2:
                StartCoroutine(Skill_Virus());
                break;
            case 3:
                StartCoroutine(Skill_Lightning());
                break;
            case 4:
                StartCoroutine(Skill_Night());
                break;
        }

        // The pointer advances as soon as the coroutine starts, not when it ends; the coroutine
        // reads only InterimStr and You, which stay fixed until the next Atk.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The next-attack button is enabled only when the upcoming entry is a skill. After index 5
        // is used, index 6 holds 0, so the button is disabled.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);
    }


    IEnumerator Normal_Atk()
    {
        // Turning the object off and on in the same frame restarts its effect from the beginning.
        m_Attack.gameObject.SetActive(false);
        m_Attack.gameObject.SetActive(true);
        // Three hits at 0.33 of InterimStr add up to about 0.99 of it before criticals.
        float NewAtk = InterimStr * 0.33f;
        MusicControl.SEPlay("Soul/Soulstrike_3");

        // HP is sampled before any hit, so the logged figure is the total lost over all hits of
        // the move; every damaging move here uses the same pattern.
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.51f);
        for (int x = 0; x < 3; x++)
        {
            You.Damage(null, NewAtk, Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.12f);
        }
        yield return new WaitForSeconds(1.5f);
        
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>"+
                                             (Your_Hp- You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_Chain()
    {
        Me.Anim.Play("Atk", 0, 0);
		int Your_Hp = You.HP;
		BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        // Subtracting 70 widens the critical window: a 0–99 roll counts when it is at or below
        // Cri_P + 70, so Cri_P 10 accepts 81 of 100 outcomes. Only the final, tripled hit uses
        // this result.
        bool C = Random.Range(0, 100) - 70 <= Me.Cri_P;
        
        // The per-hit value is InterimStr times the smaller of 0.4 and Your_Hp / You.MaxHP. The
        // three light hits use it as is, and the last hit triples it.
        float NewAtk = InterimStr * Mathf.Min(0.4f, Your_Hp / You.MaxHP);
        Go.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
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

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>靈魂枷鎖</color>，造成<color=#FF0000FF>" +
          (Your_Hp - You.HP) + "</color>傷害!");
		BattelControl.Map_B(false);
		Me.Over_T();
        Over_Trun(1.1f);
    }
    IEnumerator Skill_Virus()
    {
        Me.Anim.Play("Skill1", 0, 0);
        int Your_Hp = You.HP;
        // Poison length grows with the hero's Atk: 7 plus a tenth of Atk rounded up, so Atk 45
        // gives 7 + 5 = 12 turns.
        int PoisonT = 7 + Mathf.CeilToInt(BattelControl.m_Player.isFight_Hero.Atk * 0.1f);
        BattelControl.Map_B(true);
        m_Virus.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        m_Virus.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("Demona/V_M2");
        yield return new WaitForSeconds(0.2f);
        MusicControl.SEPlay("Demona/D_HA2");
        // Four hits at 0.6 of InterimStr come first, then one full hit carrying the poison label,
        // before Poison is set and BuffRe is called.
        float NewAtk = InterimStr * 0.6f;
        for (int x = 0; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null, NewAtk, C);
            yield return new WaitForSeconds(0.3f);
        }
        You.Damage("中毒", InterimStr, false);
        MusicControl.SEPlay("Poison_A");
        You.Poison = PoisonT;
        You.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑噬菌</color>，造成<color=#FF0000FF>中毒</color>" +PoisonT + "回合與<color=#FF0000FF>"
          + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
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
        // A poisoned target takes twice InterimStr on each of the four hits; otherwise each hit
        // deals InterimStr once.
        if (You.Poison > 0)
        {
            NewAtk = InterimStr * 2f;
        }
        else
        {
            NewAtk = InterimStr;
        }
        for (int x = 0; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null, NewAtk, C);
            yield return new WaitForSeconds(0.2f);
        }
        
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>囚禁酷刑</color>，造成<color=#FF0000FF>" +
          (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }
    IEnumerator Skill_Night()
    {
        BattelControl.Map_B(true);
        m_Night.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        m_Night.gameObject.SetActive(true);
        // The player is moved to z −7 for the effect and returned to z 0 before the turn ends.
        BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2f, -7);
        yield return new WaitForSeconds(0.5f);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0);
        MusicControl.SEPlay("wolf_Eyes");
        MusicControl.SEPlay("Demona/D_HA2");

        // Freeze, Silence, the forced swap and the turn hand-off all sit inside the HP check, so
        // they run only if this hit leaves the player above 0 HP.
        You.Damage("沉默", InterimStr, false);
        if (You.HP > 0)
        {
            // Number_Player picks the swap target: 1 maps to 1, 2 to 2 and 3 to 0. Values above 3
            // skip the swap and only get Freeze and two turns of Silence.
            int NextPlayer = 99;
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
                // Number_Player is read again after ForceChange_Pos, so the speed-bar sprite path
                // and the name label follow the hero who is now active.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                You.Freeze = true;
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
            BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2f, 0);
            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(1.5f);
        }
    }
    /// <summary>
    /// Ends the monster's turn. Next Speed is Agi times the move's factor, rounded up: Agi 45 with
    /// 1.1 gives 49.5, then 50. Monster_Turn returns to 0, Full_Goal is cleared, and any monster
    /// stun is lifted with its icon hidden.
    /// </summary>
    public void Over_Trun(float x)
    {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
