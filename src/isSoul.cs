/*
 * Runs the Soul monster's battle turn. It has no skill table and always uses Normal_Atk: three
 * hits whose strength tracks the player's current HP. Unlike the other monsters shown, it ignores
 * Fight and does not set m_NextAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSoul : MonoBehaviour
{
    Monster Me;//怪物本身
    _07_BattelControl BattelControl;//戰鬥清單
    isPlayer_All You;//獲得mc的資料
    _04_MusicControl MusicControl;//資料
    float InterimStr;//臨時攻擊力
    public GameObject Soul_Atk;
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
        // Per-hit damage is the larger of 2% of the player's HP and Me.Str. HP 1000 with Str 15
        // gives 20 per hit, 60 over three hits before crits.
        InterimStr = Mathf.Max(You.HP * 0.02f, Me.Str);
        StartCoroutine(Normal_Atk());//普通攻擊

    }
    //-------------------------
    IEnumerator Normal_Atk()//普通攻擊
    {
        // Turned off and on so the effect activates afresh each turn.
        Soul_Atk.gameObject.SetActive(false);
        Soul_Atk.gameObject.SetActive(true);
        MusicControl.SEPlay("Soul/Soulstrike_3");
        int Your_Hp = You.HP;//取得自己HP
        yield return new WaitForSeconds(0.51f);//停止一段時間
        for (int x = 0; x < 3; x++)
        {
            You.Damage(null, InterimStr, (Random.Range(0, 100) <= Me.Cri_P));
            yield return new WaitForSeconds(0.12f);//停止一段時間
        }

        //------------
        yield return new WaitForSeconds(1.5f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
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
