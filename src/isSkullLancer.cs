/*
 * Runs the Skull Lancer's battle turns. Atk scales Me.Str into InterimStr. Unless Me.Silence is 1
 * or more, it starts the coroutine named by the next SkillTable entry. A silenced lancer does a
 * normal attack instead, yet SkillOrder still advances, so the skipped skill is not retried. The
 * normal attack hits two or three times depending on the player's speed-bar position,
 * Skill_ShieldUP sets Me.GodShield, and Skill_ShieldATK may stun the player on a roll against
 * their Def. Each coroutine closes with Me.Over_T and Over_Trun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSkullLancer : MonoBehaviour
{
    Monster Me;//怪物本身
    _07_BattelControl BattelControl;//戰鬥清單
    isPlayer_All You;//獲得mc的資料
    _04_MusicControl MusicControl;//資料
    float InterimStr;//臨時攻擊力
    public GameObject m_Shield;//護盾
    public GameObject SLSD;//護盾攻擊圖案
    /// <summary>
    /// Holds the local x of SpeedBar_Player, assigned only in Normal_Atk.
    /// </summary>
    public float YouPos;
    //-----------------------
    int SkillOrder = 0;//紀錄目前第幾技能
    /// <summary>
    /// Six-turn cycle: three normal attacks, then shield strike, then shield up, then normal.
    /// </summary>
    int[] SkillTable = new int[] { 0, 0, 0, 2, 1, 0 };//記寄技能順學表(0=普通攻擊,1=堅盾防禦,2=盾擊)
    //--------------------------
    public void isReset()//重製
    {
        Me = gameObject.GetComponent<Monster>();//獲得怪物模板
        BattelControl = Me.BattelControl;//戰鬥清單
        MusicControl = Me.GameControl.MusicControl;//取用音樂
    }
    //---------------------------
    public void Atk()//怪物行動
    {
        You = BattelControl.m_Player;
        //  //如果有鬥志
        if (Me.Fight)
        {
            //  //攻擊力在攻擊力1.5~3.1倍
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            //  //卸除鬥志
            Me.Fight = false;
        }
        else
        {
            //  //如無攻擊力在攻擊力0.9~1.2倍
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }
        //如沒有被沉默
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])//根據順序表內容
            {
                case 0: StartCoroutine(Normal_Atk()); break;//普通攻擊
                case 1: StartCoroutine(Skill_ShieldUP()); break;//堅盾防禦
                case 2: StartCoroutine(Skill_ShieldATK()); break;//盾擊
            }
        }
        else//如被沉默
        {
            StartCoroutine(Normal_Atk());//普通攻擊
        }
        //--------------
        SkillOrder += 1;//技能順序自動推算
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }//終點後會從變回開頭
        // Reads the table entry for the next turn and does not consider Silence.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);//下回合是不是不是普通攻擊
    }
    //-------------------------
    IEnumerator Normal_Atk()//普通攻擊
    {
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        float newATK = InterimStr * 0.4f;
        int Your_Hp = You.HP;//取得自己HP
        YouPos = BattelControl.SpeedBar_Player.transform.localPosition.x;
        // Each hit is 0.4 × InterimStr. With YouPos below 0 there are three hits (1.2 × in total)
        // instead of two (0.8 ×), and each hit rolls its own critical.
        int Hits = 2;
        //此時速度是否在辣椒左邊
        if (YouPos < 0)
        {
            Hits = 3;
        }
        yield return new WaitForSeconds(0.5f);//停止一段時間
        MusicControl.SEPlay("Warrior/WATK");
        for (int Hit = 0; Hit < Hits; Hit++)
        {
            You.Damage(null, newATK, (Random.Range(0, 100) <= Me.Cri_P));
            yield return new WaitForSeconds(0.1f);//停止一段時間
        }
        //------------
        yield return new WaitForSeconds(1.4f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //-------------------------
    IEnumerator Skill_ShieldUP()//堅盾防禦
    {
        m_Shield.gameObject.SetActive(false);//盾牌關閉
        //--------------
        Me.Anim.Play("Shield", 0, 0.0f);//播放動畫
        BattelControl.Map_B(true);//關閉地板
        yield return new WaitForSeconds(0.5f);//停止一段時間
        m_Shield.gameObject.SetActive(true);//盾牌開啟
        //獲得堅盾
        int Shield_Turns = Random.Range(1, 3);
        // Integer Random.Range(1, 3) yields 1 or 2 turns. The value replaces any current GodShield
        // count, and BuffRe runs after the change.
        Me.GodShield = Shield_Turns; Me.BuffRe();//重置數值 
        MusicControl.SEPlay("GodShield");//音樂
        yield return new WaitForSeconds(1.4f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>堅盾防禦</color>，獲得<color=#FF0000FF>堅盾</color>" + Shield_Turns + "回合!");
        BattelControl.Map_B(false);//關閉地板
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //-------------------------
    IEnumerator Skill_ShieldATK()//盾擊
    {
        //---------------------------
        int Your_Hp = You.HP;//取得自己HP
        Me.Anim.Play("Skill", 0, 0.0f);//播放動畫
        BattelControl.Map_B(true);//關閉地板
        //----------
        SLSD.gameObject.SetActive(false);//圖關閉
        yield return new WaitForSeconds(0.65f);//停止一段時間
        MusicControl.SEPlay("SkullSoldier/SSD");
        // The stun lands when the 0–99 roll is above the player's hero Def. Def 30 stuns on 69 of
        // 100 rolls, and Def 99 or more never stuns.
        bool S = Random.Range(0, 100) > You.isFight_Hero.Def;
        if (S)
        {
            // The stun branch deals 2.0 × InterimStr and sets isPlayer_Stun and its icon. The
            // other branch deals 1.5 ×. Both roll their critical separately.
            You.Damage("暈眩", (InterimStr * 2.0f), (Random.Range(0, 100) <= Me.Cri_P));
            BattelControl.isPlayer_Stun = true; BattelControl.P_Stun.gameObject.SetActive(true); MusicControl.SEPlay("_stun");
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>盾擊</color>，造成<color=#FF0000FF>暈眩</color>與<color=#FF0000FF>" +
                 (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            You.Damage(null, (InterimStr * 1.5f), (Random.Range(0, 100) <= Me.Cri_P));
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>盾擊</color>，造成<color=#FF0000FF>" +
                 (Your_Hp - You.HP) + "</color>傷害!");
        }
        //----------
        SLSD.gameObject.SetActive(true);//圖開啟
        yield return new WaitForSeconds(1.5f);//停止一段時間        
        // The turn ends with Over_Trun(0.8f), so Agi 20 yields Speed 16 after this skill.
        BattelControl.Map_B(false);//關閉地板
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(0.8f);//加速倍率
    }
    //--------------------------------
    public void Over_Trun(float x)//回合結束
    {
        // Next Speed is Agi × rate rounded up. The monster's turn counter and Full_Goal reset, and
        // a monster stun is cleared with its icon.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        //--
        BattelControl.Monster_Turn = 0f; BattelControl.Full_Goal = false;//等待時間歸0
        //如怪物還暈
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;//怪物暈眩解除
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
