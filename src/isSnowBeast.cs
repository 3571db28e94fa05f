/*
 * Runs the Snow Beast's battle turns, alternating a normal attack with a cure that passes -99999
 * to Damage on both the monster and the player. Atk scales Me.Str into InterimStr, picks the
 * coroutine from SkillTable {0,1} and advances the index. Each coroutine ends with Me.Over_T and
 * Over_Trun(1.0f).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSnowBeast : MonoBehaviour
{
    Monster Me;//怪物本身
    _07_BattelControl BattelControl;//戰鬥清單
    isPlayer_All You;//獲得mc的資料
    _04_MusicControl MusicControl;//資料
    float InterimStr;//臨時攻擊力
    public GameObject m_Cure;//雙方回血

    //-----------------------
    int SkillOrder = 0;//紀錄目前第幾技能
    int[] SkillTable = new int[] { 0, 1 };//記寄技能順學表(0=普通攻擊,1=治癒術)
    //--------------------------
    public void isReset()//重製
    {
        // Resetting SkillOrder here means each isReset restarts the cycle at the normal attack.
        SkillOrder = 0;//紀錄目前第幾技能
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
        switch (SkillTable[SkillOrder])//根據順序表
        {
            case 0: StartCoroutine(Normal_Atk()); break;//普通攻擊
            case 1: StartCoroutine(Normal_Cure()); break;//治癒術
        }
        //--------------
        SkillOrder += 1;//技能順序自動推算
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }//終點後會從變回開頭
        // After a normal attack SkillOrder is 1, so this is true because the cure comes next.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);//下回合是不是不是普通攻擊
    }
    //-------------------------
    IEnumerator Normal_Atk()//普通攻擊
    {
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        int Your_Hp = You.HP;//取得自己HP
        // Rolls run 0–99, so Cri_P 10 crits on 11 chances in 100.
        bool Critical = (Random.Range(0, 100) <= Me.Cri_P);//暴擊率
        yield return new WaitForSeconds(0.35f);//停止一段時間
        //造成攻擊
        You.Damage(null, InterimStr, Critical);//給主角傷害
        MusicControl.SEPlay("Slime/Attack");//音樂

        //------------
        yield return new WaitForSeconds(1.0f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //--------------------------
    IEnumerator Normal_Cure()//治癒術
    {
        BattelControl.Map_B(true);//關閉地板
        //-------------------------------

        m_Cure.gameObject.SetActive(false);//關閉回血特效
        //--
        m_Cure.gameObject.SetActive(true);//創造回血特效
        yield return new WaitForSeconds(0.2f);//停止一段時間
        // The same -99999 goes to Me.Damage and You.Damage with critical false. The log line
        // reports 99999 whatever each side's HP actually changed by.
        Me.Damage(null, -99999f, false);//雙方回血
        You.Damage(null, -99999f, false);//雙方回血
        MusicControl.SEPlay("Cure");//音樂
        yield return new WaitForSeconds(1.0f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>Lv10治癒術</color>，雙方恢復<color=#FF0000FF>99999</color>生命!");
        BattelControl.Map_B(false);//關閉地板
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //--------------------------------
    public void Over_Trun(float x)//回合結束
    {
        // Next Speed is Agi × rate rounded up. The turn counter, Full_Goal and any monster stun
        // are then cleared.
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
