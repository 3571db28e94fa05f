/*
 * Runs one monster's turns in a turn-based battle. Each Atk call rolls a damage base from the
 * monster's strength, takes the next skill from a fixed repeating table and starts that skill's
 * coroutine. The coroutine plays animation, effect objects and sounds on timed waits, and the
 * attacking skills apply hits to the player and log the HP lost. Every skill ends the turn through
 * Me.Over_T and Over_Trun, which sets the next speed and resets shared battle-controller state.
 * isReset must run before Atk, because it fills the Monster, battle-controller and music
 * references that every step uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _108_BeeQueen : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;

    public GameObject Skill_Speed;
    public GameObject Skill_Army;
    public GameObject Skill_Solemn;
    public GameObject Skill_Cure;

    private float InterimStr;
    private int SkillOrder;
    /// <summary>
    /// Read one entry per turn: 0 is a normal attack, 1 the army skill, 2 the dance, 3 the solemn
    /// strike. After the seventh entry the cycle wraps back to the first.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 2, 0, 1, 0, 3 };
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
        // A pending Fight flag, which the dance sets, raises the roll from 0.9–1.2 to 1.5–3.1
        // times Str and is then cleared, so it boosts one turn only. With Str 20 the range becomes
        // 30–62 instead of 18–24.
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
                StartCoroutine(Skill_ArmyS());
                break;
            case 2:
                StartCoroutine(Skill_Dance());
                break;
            case 3:
                StartCoroutine(Skill_Solemn2());
                break;
        }
        // The index moves on as soon as the coroutine starts, so the check below looks at the
        // skill after the one now running.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }

        // The next-attack button is disabled when the coming turn is a normal attack and enabled
        // when a skill is coming.
        if(SkillTable[SkillOrder] == 0)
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
        Me.Anim.Play("Atk", 0, 0f);//怪物專屬動畫
        int Your_Hp = You.HP;
        // Integer Random.Range excludes 100, so rolls run 0–99. With Cri_P 20 the rolls 0–20 crit,
        // 21 chances in 100.
        bool C = Random.Range(0, 100) <= Me.Cri_P;

        yield return new WaitForSeconds(0.33f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("BEE_hit");//特效音效
        yield return new WaitForSeconds(1.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        Me.Over_T();
        Over_Trun(1f);//下回合速度%
    }
    //2.蜂后禁衛軍
    IEnumerator Skill_ArmyS()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill1", 0, 0f);
        BattelControl.Map_B(true);
        // Each of the six army hits scales with the player's Player_Turn. At 500, D is 0.5 and
        // every hit deals InterimStr × 1.0 before crits.
        float D = BattelControl.Player_Turn / 1000f;

        // Turning the effect off first means the later SetActive(true) enables it afresh, even if
        // it was left on from an earlier cast.
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");//招式吼叫
        yield return new WaitForSeconds(0.3f);

        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);
        for (int x = 0; x < 6; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;

            MusicControl.SEPlay("BEE_hit");
            You.Damage(null, InterimStr * (D + 0.5f), C);
            yield return new WaitForSeconds(0.42f);
        }
        yield return new WaitForSeconds(1.3f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    //3.飛舞
    IEnumerator Skill_Dance()
    {
        Me.Anim.Play("Dance", 0, 0f);

        Skill_Speed.gameObject.SetActive(false);
        BattelControl.Map_B(true);

        MusicControl.SEPlay("BeeQueen/BQ_BeeFly");
        yield return new WaitForSeconds(1.0f);
        // Grants two turns of Afterimage and arms Fight, so the next Atk uses the high damage
        // roll. BuffRe runs only after both are set.
        Me.Afterimage = 2;
        Me.Fight = true;
        Me.BuffRe();

        MusicControl.SEPlay("Archer/ef_entry");//音效
        yield return new WaitForSeconds(0.4f);

        Skill_Speed.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.8f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>飛舞</color>，獲得<color=#FF0000FF>鬥志</color>與<color=#FF0000FF>加速</color>2回合!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.2f);
    }
    //4.莊嚴懲擊
	IEnumerator Skill_Solemn2()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill2", 0, 0f);
        BattelControl.Map_B(true);
        // This divisor is a quarter of the army skill's divisor. Player_Turn 250 gives D 1, which
        // adds 1 to the crit threshold and 1.0 to the 2.8 damage factor.
        float D = BattelControl.Player_Turn / 250f;
        // Subtracting 40 from the roll widens the crit window. With Cri_P 10 and D 1, rolls 0–51
        // crit, 52 chances in 100.
        bool C = Random.Range(0, 100) - 40 <= Me.Cri_P + D;

        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");
        yield return new WaitForSeconds(2.3f);

        MusicControl.SEPlay("BeeQueen/BQ_HA");//招式吼叫
        yield return new WaitForSeconds(0.2f);
        // Two turns of Silence come only with a crit. The other branch deals the same damage
        // without it.
        if (C)
        {
			You.Damage("沉默", InterimStr * (2.8f + D), C);
			You.Silence = 2;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
			You.Damage(null, InterimStr * (2.8f + D), C);
			BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }


        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        yield return new WaitForSeconds(1.8f);

        BattelControl.Map_B(false);

        Me.Over_T();
        Over_Trun(0.9f);
    }

    /*******************************最後回合狀態*************************/
    public void Over_Trun(float x)//下回合結束
    {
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
