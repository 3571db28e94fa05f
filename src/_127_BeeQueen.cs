/*
 * Drives another boss's turn. Atk rolls InterimStr, starts the move from an eight-entry cycle, and
 * disables the next-attack button when the upcoming entry is a normal attack. Two attacks scale
 * with the controller's Player_Turn. One move sets this monster's own Fight flag so the following
 * Atk rolls the boosted multiplier, and one move heals the monster. isReset has to run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _127_BeeQueen : MonoBehaviour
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
    /// The codes mean 0 normal, 1 army, 2 dance, 3 solemn strike and 4 honey heal. The army move
    /// appears three times per pass of eight.
    /// </summary>
    private int[] SkillTable = { 0, 1, 2, 1, 0, 3, 1, 4 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;

        // A Fight flag set by Skill_Dance is consumed here: this turn rolls 1.5–3.1 times Str, and
        // the flag is cleared.
        if(Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }
        switch(SkillTable[SkillOrder])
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
        if(SkillOrder >= SkillTable.Length){SkillOrder = 0;}
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }


    IEnumerator Normal_Atk()//普通攻擊
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        // A single hit at full InterimStr, with crit chance (Cri_P + 1)% because the roll is 0–99.
        bool C = Random.Range(0,100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.33f);
        You.Damage(null,InterimStr,C);
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(1f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_ArmyS()//蜂后禁衛軍
    {   
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill1", 0, 0);
        BattelControl.Map_B(true);  
        // D is read before the delays. Each of the six hits deals InterimStr times (D + 0.6); for
        // example, Player_Turn 350 gives D 0.5, so each hit deals 1.1 times InterimStr.
        float D = BattelControl.Player_Turn / 700f;
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);        
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);
        for(int x = 0;x < 6;x++)
        {
            bool C = Random.Range(0,100) <= Me.Cri_P;
            MusicControl.SEPlay("BEE_hit");
            You.Damage(null,InterimStr * (D+0.6f),C);
            yield return new WaitForSeconds(0.42f);
        }
        yield return new WaitForSeconds(1.3f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Dance() //  快速飛舞 -> 速度增益
    {   
        Me.Anim.Play("Dance", 0, 0);        
        Skill_Speed.gameObject.SetActive(false);
        BattelControl.Map_B(true);  
        MusicControl.SEPlay("BeeQueen/BQ_BeeFly");
        yield return new WaitForSeconds(1f);
        // Afterimage 2 and Fight true are the buffs named in the log. The table puts the dance
        // right before an army move, which then gets the boosted roll.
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
    IEnumerator Skill_Solemn2() //莊嚴攻擊
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true);   
        // D raises both the crit threshold and the multiplier. For example, Player_Turn 250 gives
        // D 1, so rolls up to Cri_P + 51 crit, and damage is 3.8 times InterimStr on a crit or 4
        // times otherwise.
        float D = BattelControl.Player_Turn / 250f;
        bool C = Random.Range(0,100) - 50 <= Me.Cri_P + D;
        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");

        yield return new WaitForSeconds(2.3f);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.2f);
        // A crit trades 0.2 of the multiplier for a forced crit flag and 2 turns of silence.
        if(C)
        {
            You.Damage("沉默",InterimStr * (2.8f + D),true);    
            You.Silence = 2;
            You.BuffRe();     
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");           
        }
        else
        {
            You.Damage(null,InterimStr * (3f + D),false);
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        yield return new WaitForSeconds(1.8f);
        BattelControl.Map_B(false); 
        Me.Over_T();
        Over_Trun(0.9f);
    }

    IEnumerator Skill_Cure2()//蜂王蜜
    {
        Me.Anim.Play("Cure", 0, 0);
        BattelControl.Map_B(true);  
        Skill_Cure.gameObject.SetActive(false);
        Skill_Cure.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_C");
        yield return new WaitForSeconds(0.8f);
        // Four calls in the loop plus one after it make five. Each passes Damage the negative of
        // Poison_Damege.
        for(int x = 0;x < 4;x++)
        {
            MusicControl.SEPlay("BeeQueen/BQ_C2");
            Me.Damage(null,-Me.Poison_Damege,false);
            yield return new WaitForSeconds(1.2f);
        }
        Me.Damage(null,-Me.Poison_Damege,false);
        // The amount written to the log is Poison_Damege × 5, rounded up, one per heal.
        int Cure = Mathf.CeilToInt(Me.Poison_Damege * 5);
        yield return new WaitForSeconds(1.3f);  
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster+"施展<color=#A43BF2FF>蜂王蜜</color>，恢復<color=#FF0000FF>" + Cure + "</color>生命!");
        BattelControl.Map_B(false); 
        Me.Over_T();
        Over_Trun(0.8f);
    }

    /// <summary>
    /// Speed becomes Agi times x, rounded up; for example, Agi 30 with 0.8 gives 24. Monster_Turn
    /// and Full_Goal are reset, and any stun is cleared with its icon hidden.
    /// </summary>
    public void Over_Trun(float x)
    {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if(BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
