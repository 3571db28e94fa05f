/*
 * Runs a third monster's turns. Atk rolls InterimStr, picks one of five moves from an 8-entry
 * repeating SkillTable and starts its coroutine. Two moves push the player's turn gauge back by
 * lowering BattelControl.Player_Turn and tweening the speed bar and hero with LeanTween. Another
 * clears the player's buffs. Each move logs the HP lost, then calls Me.Over_T and Over_Trun.
 * isReset must run before Atk.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _132_Yukihime : MonoBehaviour {

    Monster Me;
    _07_BattelControl BattelControl;
    isPlayer_All You;
    _04_MusicControl MusicControl;

    public GameObject Go, SnowBeast1, SnowBeast2, Wind, Heart, m_Water;
    float InterimStr;

    int SkillOrder;
    /// <summary>
    /// Order: 0 plain attack, 1 snow beasts, 2 wind, 3 allure, 4 water; three of the eight entries
    /// are plain attacks.
    /// </summary>
    int[] SkillTable = { 0, 1, 2, 1, 0, 3, 0, 4 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
		You = BattelControl.m_Player;

        // The Fight roll of 1.5–3.1 times Str is used once and then cleared; no move in this class
        // sets Fight on the monster.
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
                StartCoroutine(Skill_SnowBeast());
                break;
            case 2:
                StartCoroutine(Skill_Wind());
                break;
            case 3:
                StartCoroutine(Skill_Allure());
                break;
            case 4:
                StartCoroutine(Skill_Water());
                break;
        }

        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // Enabled only when the entry now pointed to is a skill.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);
    }


    IEnumerator Normal_Atk()
    {
        // The plain attack plays the "Skill2" animation clip and lands one hit.
        Me.Anim.Play("Skill2", 0, 0);
        int Your_Hp = You.HP;
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.35f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");
        You.Damage(null, InterimStr, C);
    
        yield return new WaitForSeconds(2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
                                             (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_SnowBeast()
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        // All three effects are switched off first, so the staged reactivations below restart each
        // one.
        Go.gameObject.SetActive(false);
        SnowBeast1.gameObject.SetActive(false);
        SnowBeast2.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        SnowBeast1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        Go.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/MM");
        yield return new WaitForSeconds(0.3f);
        SnowBeast2.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        // Five hits at 0.9 times InterimStr, each with its own critical roll.
        for (int x = 0; x <5; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;

            You.Damage(null, InterimStr *0.9f, C);
            MusicControl.SEPlay("Yukihime/MMHIT");
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(2f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪獸後援會</color>，造成<color=#FF0000FF>" +
                                             (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }
    IEnumerator Skill_Wind()
    {
        Me.Anim.Play("Skill", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        Wind.gameObject.SetActive(false);
        Wind.gameObject.SetActive(true);
        MusicControl.SEPlay("Magician/02wind02");
        yield return new WaitForSeconds(1.2f);
        // Halves Player_Turn, then maps it to the bar position −140 + Player_Turn / 500 × 280.
        // Player_Turn 400 becomes 200, and the bar moves to −28. Player_Turn is a float, so the
        // division keeps fractions.
        BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;
        float M_x = -140 + BattelControl.Player_Turn / 500 * 280;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.8f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1.3f, 0.6f);
        MusicControl.SEPlay("Magician/IceBreak");
        // The first hit carries the slow label at 0.7 times InterimStr; the loop then adds three
        // hits at 0.6 as x runs from 1 to 3.
        You.Damage("緩速", InterimStr * 0.7f, false);
        for (int x = 1; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            yield return new WaitForSeconds(0.2f);
            MusicControl.SEPlay("Magician/IceBreak");
            You.Damage(null, InterimStr * 0.6f, C);
        }
        yield return new WaitForSeconds(0.2f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.5f);
        // Freeze is set after the tween that returns the hero to x 0 has started.
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰暴術</color>，造成<color=#FF0000FF>擊退</color>、<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" +
                                             (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Water()
    {
        Me.Anim.Play("Skill", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        m_Water.gameObject.SetActive(false);
        // The hero's Speed drives both parts: Player_Turn drops by Speed, floored at 0, and each
        // hit multiplies InterimStr by Speed / 30. Speed 45 gives 1.5.
        int YouSpeed = BattelControl.m_Player.isFight_Hero.Speed;
        float SpeedAtk = YouSpeed / 30f;
        yield return new WaitForSeconds(0.3f);
        m_Water.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/Yuki_Water");
        yield return new WaitForSeconds(0.7f);
        BattelControl.Player_Turn = Mathf.Max(0,BattelControl.Player_Turn - YouSpeed);
        // Uses the same bar mapping as Skill_Wind. Example: Player_Turn 300 minus Speed 45 is 255,
        // giving x = −140 + 142.8 = 2.8.
        float M_x = -140 + BattelControl.Player_Turn / 500 * 280;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.7f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1f, 0.6f);
        
        for (int x = 0; x < 3; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null, InterimStr * SpeedAtk, C);
            yield return new WaitForSeconds(0.25f);
        }
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.5f);
        yield return new WaitForSeconds(1.2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>小心地滑</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>" +
                                             (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }
    IEnumerator Skill_Allure()
    {
        Me.Anim.Play("Skill3", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Heart.gameObject.SetActive(false);
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.4f);
        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");
        yield return new WaitForSeconds(0.83f);
       
        // After the double-strength hit, the player's Fight, Dragon_Fire, Afterimage and GodShield
        // are zeroed and Freeze is set, all before a single BuffRe call.
        You.Damage("清除", InterimStr * 2f, C);
        You.Fight = false;
        You.Dragon_Fire = 0;
        You.Afterimage = 0;
        You.GodShield = 0;
        You.Freeze = true;
        You.BuffRe();
        MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");
        yield return new WaitForSeconds(1f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪女魅惑</color>，清除你的所有增益狀態並造成<color=#FF0000FF>" +
                                             (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.3f);
    }

    /// <summary>
    /// Ends the turn. Allure's factor 1.3 with Agi 40 gives a next Speed of 52, while Water's 0.8
    /// gives 32.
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
