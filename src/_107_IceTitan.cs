/*
 * Runs the ice titan's turns in battle. Atk rolls base damage and steps through a fixed action
 * table, starting one coroutine per turn. The actions are a normal attack, a punch that may stun
 * the player, a two-hit wave that slows the player, and a shield that protects the monster for a
 * random number of turns. isReset must run before Atk, and every action closes through Me.Over_T
 * and Over_Trun.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _107_IceTitan : MonoBehaviour {
    Monster Me;					//自己
    _07_BattelControl BattelControl;	 	//  
    isPlayer_All You;			//對戰玩家  
    _04_MusicControl MusicControl;  	//音效控制
    public GameObject Atk_SE;   //陷阱 主動
    public GameObject IG_Wave;      //技能三:特效
    public GameObject IG_Shield;      //技能二:特效

    /// <summary>
    /// Rolled per Atk; each coroutine multiplies this one value for all of its hits.
    /// </summary>
    float InterimStr;			//傷害結果
    int SkillOrder;				//技能順序
    /// <summary>
    /// 0 is Normal_Atk, 1 is Skill_Punch, 2 is Skill_Wave and 3 is Skill_Shield. The shield appears
    /// once in the eight-step cycle.
    /// </summary>
    int[] SkillTable = new int[] { 0, 1, 2, 3, 0, 0, 2, 1 };//技能順序表//0:普通,1:技能1...

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }
    public void Atk()
    {
        You = BattelControl.m_Player;      //固定開局即行
        // The action taken while Fight is set rolls 1.5–3.1 × Str rather than 0.9–1.2 × Str. Fight
        // is cleared here, so the boost lasts one action.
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
                StartCoroutine(Skill_Punch());
                break;
            case 2:
                StartCoroutine(Skill_Wave());              
                break;
            case 3:
                StartCoroutine(Skill_Shield());
                break;    
        }
        // After the eighth entry the index wraps to 0.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The button is enabled only when the following entry is a skill.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }


    IEnumerator Normal_Atk()//小攻
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;                                        //記錄攻擊前血量
        // Rolls are 0–99; Cri_P 20 crits on 0–20, 21%.
        bool C = Random.Range(0, 100) <= Me.Cri_P;                   //是否有暴擊       
        yield return new WaitForSeconds(1f);                         //延遲
        MusicControl.SEPlay("w22");
        You.Damage(null, InterimStr, C);                              //結果套上、是否有暴擊                                 
        yield return new WaitForSeconds(1.5f);                        //延遲
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        Me.Over_T();                                                 //回合結束，把時間歸零
        Over_Trun(1f);                                               //行動狀態處理
    }
    IEnumerator Skill_Punch()//技能--三
    {
        Me.Anim.Play("Atk", 0, 0);
        BattelControl.Map_B(true);                          //讓地圖黑一半
        int Your_Hp = You.HP;                               //記錄攻擊前血量
        // Subtracting 50 widens success: Cri_P 20 succeeds on rolls 0–70, 71%.
        bool C = Random.Range(0, 100) - 50 <= Me.Cri_P;     //是否有暴擊
        // Turning the effect off before the wait makes the SetActive(true) below a fresh
        // activation on each cast.
        Atk_SE.gameObject.SetActive(false);                 //關閉特效   
        yield return new WaitForSeconds(1f);
        MusicControl.SEPlay("w22");
        Atk_SE.gameObject.SetActive(true);                  //開啟特效   
        // On success the punch deals 3 × InterimStr as a crit and sets the controller's
        // isPlayer_Stun and its indicator. On failure it deals the same 3 × InterimStr without a
        // crit or stun.
        if (C)
        {
            You.Damage("暈眩", InterimStr * 3, true);                            //結果套上、是否有暴擊        
            BattelControl.isPlayer_Stun = true;             //角色暈眩為ture          
            BattelControl.P_Stun.gameObject.SetActive(true);//開啟特效    
            MusicControl.SEPlay("_stun");                  //傳送攻擊音效、暈眩
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狂擊之拳</color>，" + "造成<color=#FF0000FF>" + "暈眩" + "</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }
        else
        {
            You.Damage(null, InterimStr * 3, false);                              //結果套上、是否有暴擊   
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狂擊之拳</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }

        yield return new WaitForSeconds(1.5f);                   //延遲
        BattelControl.Map_B(false);                              //讓地圖亮起來
        Me.Over_T();                                             //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Shield()//技能--二
    {
        Me.Anim.Play("Skill", 0, 0);
        BattelControl.Map_B(true);           //讓地圖黑一半       
        IG_Shield.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        IG_Shield.gameObject.SetActive(true);
        MusicControl.SEPlay("GodShield");
        // The int overload excludes the upper bound, so the shield lasts 2 or 3 turns. The same
        // value goes into the log.
        int Shield_Turns = Random.Range(2, 4);
        Me.GodShield = Shield_Turns;
        Me.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>冰霜護甲</color>，" + "獲得<color=#FF0000FF>堅盾</color>" + Shield_Turns + "回合!");//日誌  
        BattelControl.Map_B(false);
        Me.Over_T();                      //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Wave()//技能--三
    {
        Me.Anim.Play("Skill", 0, 0);
        int Your_Hp = You.HP;                                         //記錄攻擊前血量
        Me.Anim.Play("Skill", 0, 0);
        BattelControl.Map_B(true);                                    //讓地圖黑一半       
        // Both crit rolls are taken before the effect plays, one for each wave hit.
        bool C1 = Random.Range(0, 100) <= Me.Cri_P;                        //是否有暴擊     
        bool C2 = Random.Range(0, 100) <= Me.Cri_P;                   //是否有暴擊  
        IG_Wave.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);

        MusicControl.SEPlay("w22");
        
        IG_Wave.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        MusicControl.SEPlay("hitwave");                              //傳送攻擊音效
        // Two hits of 2 × InterimStr each, 4 × InterimStr in total before crits. Freeze is set on
        // the player only after the second hit.
        You.Damage(null, InterimStr * 2, C1);                              //套用傷害                     
        yield return new WaitForSeconds(0.15f);
        MusicControl.SEPlay("hitwave");                              //傳送攻擊音效
        You.Damage(null, InterimStr * 2, C2);                              //套用傷害   
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(1.5f);                        //延遲
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>霜凍衝擊波</color>，" + "造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        BattelControl.Map_B(false);                     //讓地圖亮起來
        Me.Over_T();                                     //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    /// <summary>
    /// Sets next Speed to Agi × factor rounded up: Agi 15 with 0.9 gives 14. Every skill here
    /// passes 0.9 and the normal attack passes 1. The method also resets the monster's turn counter
    /// and Full_Goal and clears any monster stun and its indicator.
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
