/*
 * Runs a second monster's turns with the same pattern. Atk rolls InterimStr, picks the move from
 * an 8-entry repeating SkillTable, starts its coroutine and advances the pointer. The moves mix
 * timed hits on the player with self-buffs and a heal, and each ends with Me.Over_T and Over_Trun.
 * isReset must be called first to cache the component references.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _131_BeeQueen : MonoBehaviour
{
    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;
    _04_MusicControl MusicControl;

    public GameObject Skill_Speed, Skill_Army, Skill_Solemn, Skill_Cure;
    float InterimStr;

    int SkillOrder;
    /// <summary>
    /// Order: 0 plain attack, 1 army, 2 dance, 3 solemn strike, 4 cure. The dance at index 2 is
    /// followed by an army entry, so the Fight flag it sets boosts the roll Atk makes for that next
    /// move.
    /// </summary>
    int[] SkillTable = { 0, 1, 2, 1, 0, 3, 1, 4 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
		You = BattelControl.m_Player;

        // Fight raises the roll to 1.5–3.1 times Str for one move and is then cleared; in this
        // class, Skill_Dance is the move that sets it again.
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
                StartCoroutine(Skill_ArmyS());
                break;
            case 2:
                StartCoroutine(Skill_Dance());
                break;
            case 3:
                StartCoroutine(Skill_Solemn2());
                break;
            case 4:
                StartCoroutine(Skill_Cure2());
                break;
        }

        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // Enabled only when the entry now pointed to is not the plain attack.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);
    }


    IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        // Critical when a 0–99 roll is at or below Cri_P.
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.33f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(1f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
                                             (Your_Hp- You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_ArmyS()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill1", 0, 0);
        BattelControl.Map_B(true);
        // D grows with Player_Turn, and each of the six hits deals InterimStr × (D + 0.6).
        // Player_Turn 350 gives D 0.5, so each hit deals 1.1 times InterimStr.
        float D = BattelControl.Player_Turn / 700f;
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);
        for(int x=0;x< 6;x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            MusicControl.SEPlay("BEE_hit");
            You.Damage(null, InterimStr* (D + 0.6f), C);
            yield return new WaitForSeconds(0.42f);
        }
        yield return new WaitForSeconds(1.3f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" +
                                             (Your_Hp - You.HP) + "</color>傷害!");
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
        yield return new WaitForSeconds(1f);
        // Gives the monster itself two turns of Afterimage and sets Fight, then calls BuffRe; no
        // damage is dealt, so no HP is sampled.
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
        Over_Trun(1.2f);
    }
    IEnumerator Skill_Solemn2()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true);
        // D raises both the critical window and the multiplier: the strike is critical when roll −
        // 50 ≤ Cri_P + D. Player_Turn 500 gives D 2, so with Cri_P 10 rolls up to 62 count.
        float D = BattelControl.Player_Turn / 250f;
        bool C = Random.Range(0, 100) - 50 <= Me.Cri_P + D;
        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");
        yield return new WaitForSeconds(2.3f);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.2f);
        // A critical strike deals InterimStr × (2.8 + D) and adds two turns of Silence; a normal
        // one deals InterimStr × (3 + D) with no status.
        if (C)
        {
            You.Damage("沉默", InterimStr * (2.8f+ D), true);
            You.Silence = 2;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>"
                                                  + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            You.Damage(null, InterimStr * (3f + D), false);
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>"
                                                 + (Your_Hp - You.HP) + "</color>傷害!");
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
        // Five calls in all pass the negated Poison_Damege to Me.Damage: four in the loop and one
        // after it.
        for (int x = 0; x < 4; x++)
        { 
            MusicControl.SEPlay("BeeQueen/BQ_C2");
            Me.Damage(null, -Me.Poison_Damege, false );
            yield return new WaitForSeconds(1.2f);
        }
        Me.Damage(null, -Me.Poison_Damege, false);
        // The logged amount is five times Poison_Damege rounded up, not an HP difference;
        // Poison_Damege 12.4 logs 62.
        int Cure = Mathf.CeilToInt(Me.Poison_Damege * 5);
        yield return new WaitForSeconds(1.3f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>蜂王蜜</color>，恢復<color=#FF0000FF>"
                                             + Cure + "</color>生命!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }

    /// <summary>
    /// Same turn hand-off as the other monsters: Speed = ceil(Agi × x), Monster_Turn set to 0,
    /// Full_Goal cleared, stun lifted. Cure's factor 0.8 with Agi 50 gives 40.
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
