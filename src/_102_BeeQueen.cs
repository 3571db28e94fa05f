/*
 * Runs the Bee Queen's battle turns. Atk scales Me.Str into InterimStr, picks a coroutine from the
 * six-entry SkillTable and advances the cycle. Normal_Atk is one hit. Skill_ArmyS deals six hits
 * scaled by BattelControl.Player_Turn. Skill_Solemn2 lands one heavy hit, and its widened critical
 * roll also silences the player. Each coroutine ends with Me.Over_T and then Over_Trun, which sets
 * the next Speed and clears the monster's turn state. isReset has to run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _102_BeeQueen : MonoBehaviour
{
    Monster Me;//怪物本身
    _07_BattelControl BattelControl;//戰鬥清單
    isPlayer_All You;//獲得mc的資料
    _04_MusicControl MusicControl;//資料
    float InterimStr;//臨時攻擊力
    public GameObject Skill_Army;//力量
    public GameObject Skill_Solemn;//懲罰

    //-----------------------
    int SkillOrder = 0;//紀錄目前第幾技能
    /// <summary>
    /// Over six turns the order is normal, Army, normal, normal, Solemn, normal. Solemn is stored
    /// as 3, matching case 3 in Atk.
    /// </summary>
    int[] SkillTable = new int[] { 0, 1, 0, 0, 3, 0 };//記寄技能順學表(0=普通攻擊,1=力量,3=懲罰)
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
        // With Fight set, InterimStr is Str × 1.5–3.1 and Fight is cleared; otherwise it is Str ×
        // 0.9–1.2.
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
        switch (SkillTable[SkillOrder])//根據順序表內容
        {
            case 0: StartCoroutine(Normal_Atk()); break;//普通攻擊
            case 1: StartCoroutine(Skill_ArmyS()); break;//力量
            case 3: StartCoroutine(Skill_Solemn2()); break;//懲罰
        }

        //--------------
        SkillOrder += 1;//技能順序自動推算
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }//終點後會從變回開頭
        // Looks ahead after the wrap. When index 0 has just run, SkillOrder is 1 and the Army
        // entry makes this true.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);//下回合是不是不是普通攻擊
    }
    //-------------------------
    IEnumerator Normal_Atk()//普通攻擊
    {
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        int Your_Hp = You.HP;//取得自己HP
        bool Critical = (Random.Range(0, 100) <= Me.Cri_P);//暴擊率
        yield return new WaitForSeconds(0.33f);//停止一段時間
        //造成攻擊
        You.Damage(null, InterimStr, Critical);//給主角傷害
        MusicControl.SEPlay("BEE_hit");
        yield return new WaitForSeconds(1.0f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //-------------------------
    IEnumerator Skill_ArmyS()//力量
    {
        int Your_Hp = You.HP;//取得自己HP
        Me.Anim.Play("Skill1", 0, 0.0f);//播放動畫
        BattelControl.Map_B(true);//關閉地板
        //-------------------------------
        float D = BattelControl.Player_Turn / 1000f;
        // The effect is turned off here and back on after 0.3 s, so the activation is fresh even
        // if it was left on by a previous cast.
        Skill_Army.gameObject.SetActive(false);//力量圖案關閉
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);//停止一段時間
        //--
        Skill_Army.gameObject.SetActive(true);//力量圖案開啟
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);//停止一段時間
        // D is Player_Turn / 1000, so each of the six hits deals InterimStr × (D + 0.3).
        // Player_Turn 500 gives 0.8 × per hit and 4.8 × over the volley. Each hit rolls its own
        // critical.
        for (int x=0;x<6;x++)
        {
            bool Critical = (Random.Range(0, 100) <= Me.Cri_P);//暴擊率
            MusicControl.SEPlay("BEE_hit");
            You.Damage(null, (InterimStr * (D + 0.3f)), Critical);//給主角傷害
            yield return new WaitForSeconds(0.42f);//停止一段時間
        }
        //------------
        yield return new WaitForSeconds(1.3f);//停止一段時間
        // Your_Hp was taken before all six hits, so the log shows their combined HP loss.
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        //------------
        BattelControl.Map_B(false);//關閉地板
        //------------
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(0.9f);//加速倍率
    }
    //-------------------------
    IEnumerator Skill_Solemn2()//懲罰
    {
        int Your_Hp = You.HP;//取得自己HP
        Me.Anim.Play("Skill2", 0, 0.0f);//播放動畫
        BattelControl.Map_B(true);//關閉地板
        //-------------------------------
        float D = BattelControl.Player_Turn / 250f;
        // Subtracting 25 widens the window: the hit is critical when the 0–99 roll is at most
        // Cri_P + 25, so Cri_P 10 gives 36 chances in 100. The roll is made before the 2.5 s of
        // waits.
        bool Critical = (Random.Range(0, 100) - 25 <= Me.Cri_P);//暴擊率
        Skill_Solemn.gameObject.SetActive(false);//懲罰圖案關閉
        Skill_Solemn.gameObject.SetActive(true);//懲罰圖案開啟
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");
        yield return new WaitForSeconds(2.3f);//停止一段時間
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.2f);//停止一段時間

        // D here is Player_Turn / 250, four times the Army scale. Player_Turn 500 gives (2.0 +
        // 2.0) = 4 × InterimStr. Only the critical branch silences the player, setting Silence to
        // 2 before BuffRe.
        if (Critical)
        {
            //  //造成攻擊
            You.Damage("沉默", (InterimStr * (2.0f + D)), true);//給主角傷害
            You.Silence = 2; You.BuffRe();//重置數值 
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            //  //造成攻擊
            You.Damage(null, (InterimStr * (2.0f + D)), false);//給主角傷害
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>莊嚴懲擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        }
        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        yield return new WaitForSeconds(1.8f);//停止一段時間
        BattelControl.Map_B(false);//關閉地板
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(0.9f);//加速倍率
    }
    //--------------------------------
    public void Over_Trun(float x)//回合結束
    {
        // Rate × Agi rounded up becomes the next Speed. Turn counter and Full_Goal are cleared,
        // and any monster stun is lifted with its icon.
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
