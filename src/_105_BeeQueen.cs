/*
 * Runs the bee queen's turns in battle. Atk rolls base damage, cycles through a fixed action table
 * and starts one timed coroutine for the chosen action. That coroutine damages the player, may
 * silence them, logs the HP lost and closes the turn through Me.Over_T and Over_Trun. isReset has
 * to run before Atk because it caches the Monster, battle controller and sound references.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _105_BeeQueen : MonoBehaviour {
    Monster Me;					//自己
    _07_BattelControl BattelControl;	//控制器    	
    isPlayer_All You;			//對戰玩家  
    _04_MusicControl MusicControl;  	//音效控制
    public GameObject Skill_Speed;   //技能二:特效關閉
    public GameObject Skill_Army;    //技能二:特效關閉
    public GameObject Skill_Solemn;  //技能三:特效開啟

    public GameObject Skill_Cure;    //技能四:特效開啟


    /// <summary>
    /// Rolled per Atk; both skills multiply it, so one action's hits share a single roll.
    /// </summary>
    float InterimStr;			//傷害結果
    int SkillOrder;				//技能順序
    /// <summary>
    /// 0 is Normal_Atk, 1 is Skill_ArmyS and 3 is Skill_Solemn2. The table holds no 2, and the
    /// switch in Atk has no case for it.
    /// </summary>
    int[] SkillTable = new int[] { 0,1,0,3,0};//技能順序表//0:普通,1:技能1...

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }


    public void Atk()
    {
        You = BattelControl.m_Player;      //固定開局即行
        // The action taken while Fight is set rolls 1.5–3.1 × Str instead of 0.9–1.2 × Str.
        // Clearing Fight here spends the boost on this single action.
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
                StartCoroutine(Skill_ArmyS());
                break;
            case 3:
                StartCoroutine(Skill_Solemn2());
                break;
        }
        // Wraps after the fifth entry back to index 0, so the cycle is normal, army, normal,
        // smite, normal.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The button is enabled only when the following action will be a skill.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }
    IEnumerator Normal_Atk()//小攻
    {
        Me.Anim.Play("Atk", 0, 0);
        int Your_Hp = You.HP;                                        //記錄攻擊前血量
        // Rolls are 0–99, so the crit chance is Cri_P + 1 percent; Cri_P 20 gives 21%.
        bool C = Random.Range(0, 100) <= Me.Cri_P;                   //是否有暴擊       
        yield return new WaitForSeconds(0.33f);                      //延遲
        You.Damage(null, InterimStr, C);                             //結果套上、是否有暴擊
        MusicControl.SEPlay("BEE_hit");                              //攻擊音效
        yield return new WaitForSeconds(1f);                         //延遲
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        Me.Over_T();                                                 //回合結束，把時間歸零
        Over_Trun(1f);                                               //行動狀態處理
    }
    IEnumerator Skill_ArmyS()//技能--二
    {
        int Your_Hp = You.HP;                               //記錄攻擊前血量
        Me.Anim.Play("Skill1", 0, 0);
        BattelControl.Map_B(true);                          //讓地圖黑一半 
        // D is Player_Turn divided by 1000, read once at cast time; each hit deals InterimStr × (D
        // + 0.4). With Player_Turn 0 a hit deals 0.4 × InterimStr, 2.4 × InterimStr over the six
        // hits.
        float D = BattelControl.Player_Turn / 1000;         //準備時間差百分比        
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);
        // Six hits 0.42 s apart, each with its own crit roll.
        for (int x = 0; x < 6; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;            //是否有暴擊     
            MusicControl.SEPlay("BEE_hit");                       //傳送攻擊音效
            You.Damage(null, InterimStr * (D + 0.4f), C);               //套用傷害                      
            yield return new WaitForSeconds(0.42f);
        }
        yield return new WaitForSeconds(1.3f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日志        
        BattelControl.Map_B(false);
        Me.Over_T();                                        //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    IEnumerator Skill_Solemn2()//技能--三
    {
        int Your_Hp = You.HP;                                   //記錄攻擊前血量
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true);                              //讓地圖黑一半 
        // Same idea as the army skill with a divisor of 250, added to 2.5 for one large hit. With
        // Player_Turn 0 the hit deals 2.5 × InterimStr.
        float D = BattelControl.Player_Turn / 250;              //準備時間差百分比 
        // Shifting the roll down by 30 widens success: Cri_P 20 succeeds on rolls 0–50, 51%.
        bool C = Random.Range(0, 100) - 30 <= Me.Cri_P;               //是否有暴擊
        // Deactivating and immediately reactivating makes each cast a fresh activation of the
        // effect object.
        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");
        yield return new WaitForSeconds(2.3f);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.2f);
        // On success the damage counts as a crit and the player gets Silence 2, the two turns
        // named in the log. On failure the player takes the same damage without a crit.
        if (C)
        {
            You.Damage("沉默", InterimStr * (2.5f + D), true);                       //套用傷害 
            You.Silence = 2;
            You.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，" + "造成" + "<color=#FF0000FF>" + "沉默" + "</color>2回合與" + "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }
        else
        {
            You.Damage(null, InterimStr * (2.5f + D), false);                        //套用傷害   
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }
        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        yield return new WaitForSeconds(1.8f);                                     //延遲
        BattelControl.Map_B(false);                             //讓地圖亮起來
        Me.Over_T();                                            //回合結束，把時間歸零       
        Over_Trun(0.9f);
    }
    /// <summary>
    /// Sets next Speed to Agi × factor rounded up (Agi 15 × 0.9 = 13.5, so 14). Resets the
    /// monster's turn counter and Full_Goal, and clears any monster stun and its indicator.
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
