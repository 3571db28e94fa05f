/*
 * Runs a third boss's turn. Atk rolls InterimStr and starts the next move from an eight-entry
 * cycle, and each coroutine logs the HP lost, then calls Me.Over_T and Over_Trun. Two moves push
 * the player back on the speed bar by lowering the controller's Player_Turn and tweening the bar
 * to match. One move clears several of the player's status fields. isReset must run before Atk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _128_Yukihime : MonoBehaviour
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
    /// The codes mean 0 normal, 1 snow beasts, 2 wind, 3 allure and 4 water. There are three normal
    /// attacks per pass of eight.
    /// </summary>
    private int[] SkillTable = { 0, 1, 2, 1, 0, 3, 0, 4 };

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;

        // A set Fight flag is consumed on this turn for the 1.5–3.1 times Str roll.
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
        if(SkillOrder >= SkillTable.Length){SkillOrder = 0;}
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }


    IEnumerator Normal_Atk()//普通攻擊
    {
        // The normal attack uses the Skill2 animation and deals one hit at full InterimStr, with
        // crit chance (Cri_P + 1)%.
        Me.Anim.Play("Skill2", 0, 0);
        int Your_Hp = You.HP;
        bool C = Random.Range(0,100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.35f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");
        You.Damage(null,InterimStr,C);
        yield return new WaitForSeconds(2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_SnowBeast()//雪獸後援會
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);  
        // Effects are switched off first so each one turns on again at its own delay.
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
         // Five hits of 0.9 times InterimStr, each with its own crit roll, land after about 2
         // seconds of buildup.
         for(int x = 0;x < 5;x++)
        {
            bool C = Random.Range(0,100) <= Me.Cri_P;
            You.Damage(null,InterimStr * 0.9f,C);
            MusicControl.SEPlay("Yukihime/MMHIT");
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪獸後援會</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }
    IEnumerator Skill_Wind()//冰封術
    {
        Me.Anim.Play("Skill", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);  
        Go.gameObject.SetActive(false);
        Wind.gameObject.SetActive(false);
        Wind.gameObject.SetActive(true);
        MusicControl.SEPlay("Magician/02wind02");
        yield return new WaitForSeconds(1.2f);       
        // Halving Player_Turn pushes the player back. The bar's x maps 0–500 onto -140 to 140, so
        // 300 halved to 150 gives -140 + 84 = -56.
        BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;
        float M_x = -140 + BattelControl.Player_Turn / 500f * 280;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player,M_x, 0.8f);//-140 ~ 140
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject,-1.3f, 0.6f);
        MusicControl.SEPlay("Magician/IceBreak");
        // The first hit deals 0.7 times InterimStr, is tagged as slow, and never crits. The loop
        // runs for x = 1 to 3, adding three 0.6 hits.
        You.Damage("緩速",InterimStr * 0.7f,false);
        for(int x = 1;x < 4;x++)
        {
            bool C = Random.Range(0,100) <= Me.Cri_P;
            yield return new WaitForSeconds(0.2f);
            MusicControl.SEPlay("Magician/IceBreak");
            You.Damage(null,InterimStr * 0.6f,C);
        }
        yield return new WaitForSeconds(0.2f);         
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject,0, 0.5f);
        // Freeze is the slow named in the log. The hero was tweened to x -1.3 and was sent back to
        // 0 just before this.
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰暴術</color>，造成<color=#FF0000FF>擊退</color>、<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);        
    }
    IEnumerator Skill_Water()//小心地滑
    {
        Me.Anim.Play("Skill", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);  
        Go.gameObject.SetActive(false);
        m_Water.gameObject.SetActive(false);
        // The hero's Speed is read before the delays and drives both effects. Each hit deals
        // InterimStr times Speed / 30, and Player_Turn loses Speed, floored at 0. For example,
        // Speed 60 gives 2 times per hit, and Player_Turn 100 drops to 40, moving the bar to about
        // -117.6.
        int YouSpeed = BattelControl.m_Player.isFight_Hero.Speed;
        float SpeedAtk = YouSpeed / 30f;
        yield return new WaitForSeconds(0.3f);       
        m_Water.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/Yuki_Water");
        yield return new WaitForSeconds(0.7f);  
        BattelControl.Player_Turn = Mathf.Max (0,BattelControl.Player_Turn - YouSpeed);        
        float M_x = -140 + BattelControl.Player_Turn / 500f * 280;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player,M_x, 0.7f);//-140 ~ 140
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject,-1f, 0.6f);
        for(int x = 0;x < 3;x++)
        {
            bool C = Random.Range(0,100) <= Me.Cri_P;
            You.Damage(null,InterimStr * SpeedAtk,C);
            yield return new WaitForSeconds(0.25f);
        }
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject,0, 0.5f);
        yield return new WaitForSeconds(1.2f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>小心地滑</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);         
    }
    IEnumerator Skill_Allure()//雪女魅惑
    {
        Me.Anim.Play("Skill3", 0, 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Heart.gameObject.SetActive(false);
        bool C = Random.Range(0,100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.4f);  
        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");
        yield return new WaitForSeconds(0.83f);
        // A hit of 2 times InterimStr tagged as clear. Then the player's Fight, Dragon_Fire,
        // Afterimage and GodShield are reset and Freeze is set, with BuffRe called last.
        You.Damage("清除",InterimStr * 2f,C);
        You.Fight = false;
        You.Dragon_Fire = 0;
        You.Afterimage = 0;
        You.GodShield = 0;
        You.Freeze = true;
        You.BuffRe();
        MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");
        yield return new WaitForSeconds(1f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪女魅惑</color>，清除你的所有增益狀態並造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false); 
        Me.Over_T();
        Over_Trun(1.3f);
    }

    /// <summary>
    /// Speed becomes Agi times x, rounded up; for example, Agi 50 with 1.3 gives 65. Monster_Turn
    /// and Full_Goal are reset, and a pending stun is cleared with its icon hidden.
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
