/*
 * Runs a third monster's turns. Atk rolls the turn's strength, takes the next skill from an
 * eight-entry repeating table and starts a coroutine that damages the player, then ends with the
 * diary entry and Over_Trun. isReset must run before Atk. Two skills also push the player back on
 * the turn meter, by halving Player_Turn or by subtracting the hero's Speed, and tween the
 * speed-bar marker to match. Another skill strips the player's buffs. Knock-back tweens move the
 * hero aside and bring it back to x 0 before the turn ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _125_Yukihime : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject Go;
    public GameObject SnowBeast1;
    public GameObject SnowBeast2;
    public GameObject Wind;
    public GameObject Heart;
    public GameObject m_Water;
    private float InterimStr;
    private int SkillOrder;
    /// <summary>
    /// Indices 0, 4 and 6 are normal attacks. With eight entries, the cycle restarts after index 7.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 2, 1, 0, 3, 0, 4 };

    public void isReset()
    {
        Me = this.gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;
        // A pending Fight flag is spent here for a 1.5–3.1 times Str roll; otherwise the roll is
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
            case 1://雪獸後援會
                StartCoroutine(Skill_SnowBeast());
                break;
            case 2://冰暴術（緩速）
                StartCoroutine(Skill_Wind());
                break;
            case 3://雪女魅惑
                StartCoroutine(Skill_Allure());
                break;
            case 4://水魔法
                StartCoroutine(Skill_Water());
                break;
        }
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }
    IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Skill2", 0, 0);
        int Your_Hp = You.HP;
        // The crit is decided before the wait, 0–99 against Cri_P.
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.35f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");
        You.Damage(null, InterimStr, C);
        yield return new WaitForSeconds(2.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }
    IEnumerator Skill_SnowBeast()
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        // Go and both beast objects are switched off first, so each one replays when it is turned
        // back on in sequence.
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
        // Five hits at 0.8 each, 4 times InterimStr before crits.
        for (int x = 0; x < 5; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null, InterimStr * 0.8f, C);
            MusicControl.SEPlay("Yukihime/MMHIT");
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(2f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪獸後援會</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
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
        // Halving Player_Turn pushes the player back on the turn meter.
        BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;
        // Player_Turn 0 maps to −140 and 500 maps to 140. After halving 600 to 300, M_x = −140 +
        // 0.6 × 280 = 28.
        float M_x = -140 + (BattelControl.Player_Turn / 500) * 280;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.8f);
        // The hero is knocked to x −1.3 during the hits and tweened back to 0 afterwards.
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1.3f, 0.6f);
        MusicControl.SEPlay("Magician/IceBreak");
        // The first hit, tagged slow, is 0.7 and cannot crit. The loop from 1 to 3 adds three more
        // at 0.6 each, 2.5 times InterimStr in all.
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
        // Freeze is set only after the last hit.
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(2.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰暴術</color>，造成<color=#FF0000FF>擊退</color>、<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }
    IEnumerator Skill_Water()
    {
        Me.Anim.Play("Skill", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        m_Water.gameObject.SetActive(false);
        // The hero's Speed is read before any wait and used twice: as the amount of turn meter
        // removed and, divided by 35, as the damage factor. Speed 70 gives 2.0 per hit, 6 times
        // InterimStr over three hits.
        int YouSpeed = BattelControl.m_Player.isFight_Hero.Speed;
        float SpeedAtk = YouSpeed / 35f;
        yield return new WaitForSeconds(0.3f);
        m_Water.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/Yuki_Water");
        yield return new WaitForSeconds(0.7f);
        // Clamped at 0, so a fast hero cannot drive the meter negative.
        BattelControl.Player_Turn = Mathf.Max(0, BattelControl.Player_Turn - YouSpeed);
        float M_x = (-140 + (BattelControl.Player_Turn / 500) * 280);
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
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>小心地滑</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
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
        // The crit is rolled before the animation wait.
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.4f);
        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");
        yield return new WaitForSeconds(0.83f);
        // After the hit, Fight, Dragon_Fire, Afterimage and GodShield are zeroed and Freeze is
        // set, then BuffRe is called once for all the changes.
        You.Damage("清除", InterimStr * 1.5f, C);
        You.Fight = false;
        You.Dragon_Fire = 0;
        You.Afterimage = 0;
        You.GodShield = 0;
        You.Freeze = true;
        You.BuffRe();
        MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");
        yield return new WaitForSeconds(1.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪女魅惑</color>，清除你的所有增益狀態並造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.3f);
    }
    /// <summary>
    /// Ends the turn. The next Speed is ceil(Agi × x), so Agi 40 gives 52 with Allure's 1.3 and 32
    /// with Wind's 0.8. The turn counter then resets, and any stun is cleared along with its icon.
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
