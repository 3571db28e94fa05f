/*
 * Runs one monster's turns in a turn-based battle. Atk rolls a damage base, reads the next skill
 * from a fixed eight-entry cycle and starts the matching coroutine. Each coroutine shows effect
 * objects and plays sounds on timed waits, hits the player and logs the HP lost. Two skills go
 * further: the wind skill knocks the player's turn progress back and moves the speed bar, and the
 * charm skill strips the player's buffs. Over_Trun then sets the next speed and resets the shared
 * battle-controller state. isReset must run before Atk so the references are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _110_Yukihime : MonoBehaviour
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

    private float InterimStr;
    private int SkillOrder;
    /// <summary>
    /// Entries are 0 normal, 1 snow beasts, 2 wind and 3 charm. The charm comes once per cycle, at
    /// index 6.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 0, 2, 1, 0, 3, 0 };
    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }
    //怪物攻擊指令
    public void Atk()
    {
        You = BattelControl.m_Player;
        // If Fight is set, this one turn uses the 1.5–3.1 roll, and the flag is cleared so the
        // boost is spent.
        if (Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);//最終傷害值
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }
        switch (SkillTable[SkillOrder])
        {
            case 0:    //普攻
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
        }
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }

        // The button state comes from the following entry: a normal attack next disables it, and
        // any skill enables it.
        if (SkillTable[SkillOrder] == 0)
        {
            BattelControl.m_NextAttack.interactable = false;
        }
        else
        {
            BattelControl.m_NextAttack.interactable = true;
        }
    }
    //1.普攻
    IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Skill2", 0, 0f);//怪物專屬動畫
        int Your_Hp = You.HP;
        bool C = Random.Range(0, 100) <= Me.Cri_P;

        yield return new WaitForSeconds(0.35f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");//特效音效
        You.Damage(null, InterimStr, C);
        yield return new WaitForSeconds(2.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        Me.Over_T();
        Over_Trun(1f);//下回合速度%
    }
    //2.雪獸後援會
    IEnumerator Skill_SnowBeast()
    {
        Me.Anim.Play("Atk", 0, 0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);

        // All three objects are turned off first, so each is re-enabled in order on this cast:
        // SnowBeast1, then Go, then SnowBeast2.
        Go.gameObject.SetActive(false);
        SnowBeast1.gameObject.SetActive(false);
        SnowBeast2.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.1f);
        SnowBeast1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        Go.gameObject.SetActive(true);//吼叫

        MusicControl.SEPlay("Yukihime/MM");
        yield return new WaitForSeconds(0.3f);
        SnowBeast2.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        // Five hits at 0.8 add up to 4.0 × InterimStr before crits, and each hit rolls its own
        // crit.
        for (int x = 0; x < 5; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;

            You.Damage(null, InterimStr * 0.8f, C);
            MusicControl.SEPlay("Yukihime/MMHIT");
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(2.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪獸後援會</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }
    //3.風雪吹拂(冰暴)
    IEnumerator Skill_Wind()
    {
        Me.Anim.Play("Skill", 0, 0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);

        Go.gameObject.SetActive(false);
        Wind.gameObject.SetActive(false);

        Wind.gameObject.SetActive(true);
        MusicControl.SEPlay("Magician/02wind02");
        yield return new WaitForSeconds(1.2f);
        // Halving is the knock-back: a Player_Turn of 400 drops to 200.
        BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;//%轉成SPD
        // Maps the halved value onto a bar from -140 to +140 over a range of 500. A value of 200
        // gives -140 + 0.4 × 280 = -28.
        float M_x = -140f + ((BattelControl.Player_Turn / 500) * (140 * 2));//反推到最原始的位置, 以ARiA最低SPD做推算
        // LeanTween moves the speed-bar object to that local x over 0.8 s.
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.8f);
        MusicControl.SEPlay("Magician/IceBreak");

        // The opening hit never crits. The loop runs for x = 1, 2 and 3, adding three more hits,
        // so four hits at 0.6 total 2.4 × InterimStr.
        You.Damage("緩速", InterimStr * 0.6f, false);
        for (int x = 1; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            yield return new WaitForSeconds(0.2f);
            MusicControl.SEPlay("Magician/IceBreak");
            You.Damage(null, InterimStr * 0.6f, C);
        }
        // Freeze is set only after all four hits have landed.
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(2.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰暴術</color>，造成<color=#FF0000FF>擊退</color>、<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }
    //4.雪女魅惑
    IEnumerator Skill_Allure()
    {
        Me.Anim.Play("Skill3", 0, 0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);

        Heart.gameObject.SetActive(false);
        bool C = Random.Range(0, 100) <= Me.Cri_P;

        yield return new WaitForSeconds(0.4f);
        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");
        yield return new WaitForSeconds(0.83f);
        You.Damage("清除", InterimStr * 1.2f, C);

		// Strips the player's states before the single BuffRe call: LowDef and Freeze are switched
		// on, Fight is cleared, and Dragon_Fire, Afterimage and GodShield are zeroed.
		You.LowDef = true;
		You.Fight = false;
		You.Dragon_Fire = 0;
		You.Afterimage = 0;
		You.GodShield = 0;
		You.Freeze = true;
		You.BuffRe();
		MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");//音效
        yield return new WaitForSeconds(1.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪女魅惑</color>，清除你的所有增益狀態並造成<color=#FF0000FF>破盾</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }
    /*******************************最後回合狀態*************************/
    public void Over_Trun(float x)//下回合結束
    {
        // A factor of 0.8 after the wind skill slows the next turn: Agi 45 gives 36. A factor of
        // 1.1 after the charm gives 49.5, which rounds up to 50.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);//回合結束重置速度, 小數點進位
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
