/*
 * Runs the wolf king's turns. Atk rolls base damage, walks a fixed action table and starts one
 * coroutine per turn. The tearing skill can grant Fight, which boosts the roll of the next Atk.
 * The eyes skill silences the player and, for hero numbers 1 to 3, forces a change of the fighting
 * hero, then refreshes the speed-bar sprite and name label. isReset must run before Atk, and each
 * action ends with Me.Over_T and Over_Trun.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _106_WolfKing : MonoBehaviour {

    Monster Me;					//自己
    _07_BattelControl BattelControl;  	//  
    isPlayer_All You;			//對戰玩家    
    _04_MusicControl MusicControl;  	//音效控制
    public GameObject Eyes; //技能二:特效關閉
    public GameObject Clow; //技能一:特效開啟

    /// <summary>
    /// Rolled once per Atk and shared by every hit of the action it starts.
    /// </summary>
    float InterimStr;			//傷害結果
    int SkillOrder;				//技能順序
    /// <summary>
    /// 0 is Normal_Atk, 1 is M_Tearing and 2 is M_Eyes; tearing fills half of the six-step cycle.
    /// </summary>
    int[] SkillTable = new int[] { 0, 1, 2, 1, 0, 1 };//技能順序表//0:普通,1:技能1...

    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;      //固定開局即行

        // Fight gives this one action a 1.5–3.1 × Str roll instead of 0.9–1.2 × Str, then is
        // cleared. M_Tearing can set it again for a later turn.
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
                StartCoroutine(M_Tearing());
                break;
            case 2:
                StartCoroutine(M_Eyes());
                break;
        }
        // Wraps from the last index back to 0, so the six entries repeat.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The button is enabled only when a skill, not a normal attack, comes next.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }
    
    IEnumerator Normal_Atk()//小攻
    {
        Me.Anim.Play("Atk", 0, 0);
        // Rolls are 0–99; Cri_P 20 crits on 0–20, 21%.
        bool C = Random.Range(0, 100) <= Me.Cri_P;                                      //是否有暴擊  
        int Your_Hp = You.HP;                                                           //記錄攻擊前血量
        yield return new WaitForSeconds(0.5f);                                          //延遲
        You.Damage(null, InterimStr, C);                                                  //結果套上、是否有暴擊
        MusicControl.SEPlay("wolf_attack");                                            //攻擊特效
        yield return new WaitForSeconds(0.8f);                                          //延遲 
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        Me.Over_T();                                                                                            //回合結束，把時間歸零
        Over_Trun(1f);
    }
    IEnumerator M_Tearing()//技能--一
    {
        Me.Anim.Play("Atk", 0, 0);
        BattelControl.Map_B(true);           //讓地圖黑一半       
        // One roll decides both hits. Subtracting 40 raises the odds: Cri_P 20 succeeds on rolls
        // 0–60, 61%.
        bool CC = Random.Range(0, 100) - 40 <= Me.Cri_P;                                   //是否有暴擊
        int Your_Hp = You.HP;                                                                 //記錄攻擊前血量

        Clow.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);                                                  //延遲         
        Clow.gameObject.SetActive(true);
        MusicControl.SEPlay("wolf_attack");
        MusicControl.SEPlay("wlof_A");
        // Two hits of 1.5 × InterimStr, 3 × InterimStr in total before crits; both crit or neither
        // does.
        for (int x = 0; x < 2; x++)
        {
            You.Damage(null, InterimStr * 1.5f, CC);                                                //結果套上、是否有暴擊
            yield return new WaitForSeconds(0.3f);                                              //延遲
        }
        yield return new WaitForSeconds(0.8f);                                                  //延遲
        // Success sets Fight, so the monster's next Atk gets the 1.5–3.1 roll; the log then
        // mentions the gain.
        if (CC)
        {
            Me.Fight = true;
            Me.BuffRe();
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>撕裂</color>，" + "獲得<color=#FF0000FF>鬥志</color>並造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌
        }
        else
        {
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>撕裂</color>，" + "造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");//日誌 
        }

        BattelControl.Map_B(false);                          //讓地圖亮起來
        Me.Over_T();                                     //回合結束，把時間歸零
        Over_Trun(0.9f);
    }
    IEnumerator M_Eyes()//技能--二
    {
        Eyes.gameObject.SetActive(false);
        BattelControl.Map_B(true);                                                  //讓地圖黑一半       
        yield return new WaitForSeconds(0.5f);                                     //延遲 
        Eyes.gameObject.SetActive(true);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0);
        MusicControl.SEPlay("wolf_Eyes");
        // One hit of InterimStr, never a crit, carrying the silence label.
        You.Damage("沉默", InterimStr, false);                                      //結果套上、是否有暴擊
        // The hero swap, silence, turn-end calls and Over_Trun all run only while the player still
        // has HP above 0.
        if (You.HP > 0)
        {
            int NextPlayer = 99;
            // Hero numbers 1, 2 and 3 take this branch. The switch maps 1 to 1, 2 to 2 and 3 to 0
            // before ForceChange_Pos; any other number in range leaves NextPlayer at 99.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3)/*BOSS角色無法撼動*/
            {
                switch (BattelControl.m_Player.isFight_Hero.Number_Player)
                {
                    case 1:
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，" + "造成" + "<color=#FF0000FF>" + "沉默" + "</color>2回合" + "且" + "亞莉亞" + "被嚇跑了!");//日誌
                        break;
                    case 2:
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，" + "造成" + "<color=#FF0000FF>" + "沉默" + "</color>2回合" + "且" + "萊諾" + "被嚇跑了!");//日誌
                        break;
                    case 3:
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，" + "造成" + "<color=#FF0000FF>" + "沉默" + "</color>2回合" + "且" + "夏佐" + "被嚇跑了!");//日誌
                        break;
                }
                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                // Number_Player is read again after ForceChange_Pos, so the sprite path and the
                // name label follow the hero after the change.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;

                You.Silence = 2;
                You.BuffRe();
                // The swap branch waits 3 s and the other branch 1.5 s before the turn ends.
                yield return new WaitForSeconds(3f);
            }
            else if (BattelControl.m_Player.isFight_Hero.Number_Player >= 3)
            {
                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，" + "造成" + "<color=#FF0000FF>" + "沉默" + "</color>2回合" + "，但嚇不跑BOSS角色!");//日誌
                You.Silence = 2;
                You.BuffRe();
                yield return new WaitForSeconds(1.5f);
            }
            BattelControl.Map_B(false);                  //讓地圖亮起來
            Me.Over_T();                            //回合結束，把時間歸零
            Over_Trun(0.9f);
        }
    }
    /// <summary>
    /// Next Speed is Agi × factor rounded up (Agi 15 × 0.9 = 13.5, so 14). The method then resets
    /// the monster's turn counter and Full_Goal and clears a pending monster stun and its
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
