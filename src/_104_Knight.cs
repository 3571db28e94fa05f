/*
 * Runs one boss monster's turns in battle. Atk rolls the turn's base damage, picks the next action
 * from a fixed repeating table and starts a timed coroutine. The coroutine plays animation,
 * effects and sound, damages the player, logs the result and ends the turn. isReset must run
 * first, because it fills the Monster, battle controller and sound references that every other
 * method uses. Each action finishes with Me.Over_T and then Over_Trun, which sets the monster's
 * next Speed and clears the controller's turn state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class _104_Knight : MonoBehaviour {
    Monster Me;					//自己
    _07_BattelControl BattelControl;	//控制器    	
    isPlayer_All You;			//對戰玩家  
    _04_MusicControl MusicControl;  	//音效控制
    public GameObject Skill_Army;		//技能一:特效
    public GameObject Skill_Thorn;	//技能二:特效
    public GameObject Skill_Shield;	//技能四:特效

    /// <summary>
    /// Set once per Atk and read by whichever coroutine Atk starts, so every hit of one action
    /// scales from the same roll.
    /// </summary>
    float InterimStr;			//傷害結果
    /// <summary>
    /// Index into SkillTable that persists between turns, so each Atk continues the cycle where the
    /// last one stopped.
    /// </summary>
    int SkillOrder;				//技能順序
    /// <summary>
    /// Values match the switch in Atk: 0 is Normal_Atk, 1 is Skill_Thorn_, 2 is Skill_Shield_ and 3
    /// is Skill_ArmyS. The eight entries repeat as a cycle.
    /// </summary>
    int[] SkillTable = new int[] { 0,1,0,2,3,0,1,3};//技能順序表//0:普通,1:技能1...


    /// <summary>
    /// Caches the sibling Monster and the controllers reached through it; Atk and the coroutines
    /// dereference these, so this must run first.
    /// </summary>
    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;      //固定開局即行
        // Fight is a one-shot boost. The action taken while it is set rolls 1.5–3.1 times Str
        // instead of 0.9–1.2, and clearing it here limits the boost to that one action. Example:
        // Str 40 gives 60–124 boosted, otherwise 36–48.
        if (Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f); //計算結果
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f); //計算結果            
        }
        switch (SkillTable[SkillOrder])
        {
            case 0:
                StartCoroutine(Normal_Atk());               
                break;
            case 1:
                StartCoroutine(Skill_Thorn_());     
                break;
            case 2:
                StartCoroutine(Skill_Shield_());              
                break;
            case 3:
                StartCoroutine(Skill_ArmyS());
                break;       
        }
        // Advance and wrap: from index 7 the increment gives 8, which equals the length, so the
        // next turn starts again at index 0.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The next-attack button is enabled only when the upcoming entry is a skill rather than a
        // normal attack.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }


    IEnumerator Normal_Atk()//小攻
    {
        Me.Anim.Play("Atk", 0, 0);
        // HP is saved before the hit so the log reports HP actually lost as a difference, rather
        // than echoing InterimStr.
        int Your_Hp = You.HP;                                        //記錄攻擊前血量
        // The int overload of Random.Range excludes 100, so rolls run 0–99. With Cri_P 20, rolls
        // 0–20 crit, a 21% chance.
        bool C = Random.Range(0, 100) <= Me.Cri_P;                   //是否有暴擊       
        yield return new WaitForSeconds(0.5f);                       //延遲
        You.Damage(null, InterimStr, C);                              //結果套上、是否有暴擊
        MusicControl.SEPlay("BEE_hit");                            //攻擊音效
        yield return new WaitForSeconds(1f);                         //延遲
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        Me.Over_T();                                                 //回合結束，把時間歸零
        Over_Trun(1f);                                               //行動狀態處理
    }
    IEnumerator Skill_ArmyS()//技能--二
    {
        Me.Anim.Play("Skill1", 0, 0);
        BattelControl.Map_B(true);                          //讓地圖黑一半
        int Your_Hp = You.HP;                               //記錄攻擊前血量                       
        // Switching the effect off first makes the SetActive(true) below a fresh activation, even
        // if the effect was still on from the previous cast.
        Skill_Army.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);

        // Five hits of 0.6 × InterimStr each, 3 × InterimStr in total before crits; each hit has
        // its own crit roll.
        for (int x = 0; x < 5; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;            //是否有暴擊     
            MusicControl.SEPlay("BEE_hit");                       //傳送攻擊音效
            You.Damage(null, InterimStr * 0.6f, C);                      //套用傷害                     
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        BattelControl.Map_B(false);
        Me.Over_T();                                        //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Thorn_()//技能--三
    {
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true);                                    //讓地圖黑一半
        int Your_Hp = You.HP;                                         //記錄攻擊前血量                       
        // Random.Range(0, 2) yields 0 or 1, so the armour break happens on half of the casts.
        bool C = Random.Range(0, 2) == 0;                             //碎盾
        Skill_Thorn.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("BC_TT");
        Skill_Thorn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        MusicControl.SEPlay("BEE_hit");                              //傳送攻擊音效
        // The break deals 2 × InterimStr as a crit and sets LowDef on the player. Otherwise the
        // player takes 2.5 × InterimStr with no crit.
        if (C)
        {
            You.Damage("破盾", InterimStr * 2f, true);                       //套用傷害和碎盾 
            You.LowDef = true;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>摧甲軍槍</color>，" + "造成<color=#FF0000FF>" + "破盾" + "</color>與" + "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }
        else
        {
            You.Damage(null, InterimStr * 2.5f, false);                        //套用傷害   
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>摧甲軍槍</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }
        yield return new WaitForSeconds(1);                 //延遲
        BattelControl.Map_B(false);                         //讓地圖亮起來
        Me.Over_T();                                        //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Shield_()//技能--四
    {       
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true);           //讓地圖黑一半       
        Skill_Shield.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        Skill_Shield.gameObject.SetActive(true);
        MusicControl.SEPlay("GodShield");
        // The two turns set here are the count the log line below reports.
        Me.GodShield = 2;
        Me.BuffRe();
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>黃金甲</color>，" + "獲得" + "<color=#FF0000FF>堅盾</color>2回合!");//日誌         
        BattelControl.Map_B(false);
        Me.Over_T();                      //回合結束，把時間歸零
        Over_Trun(0.7f);
    }
    /// <summary>
    /// Next Speed is Agi times the factor, rounded up: Agi 15 with 0.9 gives 13.5, so 14. Normal
    /// attacks pass 1 and skills pass less, so skills leave a lower Speed. The method also resets
    /// the monster's turn counter and Full_Goal, and clears a pending monster stun along with its
    /// indicator.
    /// </summary>
    public void Over_Trun(float x)
    {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;   //回合時間歸零
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
