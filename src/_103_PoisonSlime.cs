/*
 * Runs the poison slime's battle turns. Atk scales Me.Str into InterimStr, starts the coroutine
 * from SkillTable {0,1,0} and advances the cycle. Skill_PoisonAtk hits harder the more poison the
 * player already carries. On a widened critical roll it sets a fresh poison count and shows
 * YourPoison. Both coroutines finish with Me.Over_T and Over_Trun(1.0f), so the skill does not
 * lower this monster's next Speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _103_PoisonSlime : MonoBehaviour
{
    Monster Me;//怪物本身
    _07_BattelControl BattelControl;//戰鬥清單
    isPlayer_All You;//獲得mc的資料
    _04_MusicControl MusicControl;//資料
    float InterimStr;//臨時攻擊力
    public GameObject m_Poison;//毒特效

    /// <summary>
    /// Shown on the player only when Skill_PoisonAtk crits, and hidden at the start of every cast.
    /// </summary>
    public GameObject YourPoison;//受害者劇毒
    //-----------------------
    int SkillOrder = 0;//紀錄目前第幾技能
    int[] SkillTable = new int[] { 0,1,0 };//記寄技能順學表(0=普通攻擊,1=劇毒感染)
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
        // With Fight set, InterimStr is Str × 1.5–3.1 and Fight is used up; otherwise it is Str ×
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
            case 1: StartCoroutine(Skill_PoisonAtk()); break;//劇毒感染
        }
        //--------------
        SkillOrder += 1;//技能順序自動推算
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }//終點後會從變回開頭
        // With {0,1,0}, the poison skill comes every third turn. This flag is true only on the
        // turn right before it.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);//下回合是不是不是普通攻擊
    }
    //-------------------------
    IEnumerator Normal_Atk()//普通攻擊
    {
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        int Your_Hp = You.HP;//取得自己HP
        bool Critical = (Random.Range(0, 100) <= Me.Cri_P);//暴擊率
        yield return new WaitForSeconds(0.35f);//停止一段時間
        //造成攻擊
        You.Damage(null, InterimStr, Critical);//給主角傷害
        MusicControl.SEPlay("GoldSlime/GoldSlime_Atk");//音樂

        //------------
        yield return new WaitForSeconds(1.0f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //--------------------------
    IEnumerator Skill_PoisonAtk()//劇毒感染
    {
        BattelControl.Map_B(true);//關閉地板
        //-------------------------------

        m_Poison.gameObject.SetActive(false);//關閉毒特效
        // Both effects are switched off first, so turning m_Poison on restarts it. YourPoison
        // stays off unless this cast crits.
        YourPoison.gameObject.SetActive(false);//關閉受害者劇毒
        m_Poison.gameObject.SetActive(true);//打開毒特效
        MusicControl.SEPlay("GoldSlime/BUG01");//音樂
        yield return new WaitForSeconds(0.35f);//停止一段時間
        //------------
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        int Your_Hp = You.HP;//取得自己HP
        // Critical when the 0–99 roll is at most Cri_P + 50: Cri_P 10 gives 61 chances in 100.
        bool Critical = (Random.Range(0, 100) - 50 <= Me.Cri_P);//暴擊率
        yield return new WaitForSeconds(0.35f);//停止一段時間
        MusicControl.SEPlay("GoldSlime/GoldSlime_Atk");//音樂
        // Reads the player's Poison before this cast changes it. Poison 4 gives 3 + 1.2 = 4.2 ×
        // InterimStr, and Poison 0 gives 3 ×. Max keeps a negative Poison from pushing the factor
        // below 3.
        float NewAtk = InterimStr * (3f + Mathf.Max(0f, You.Poison * 0.3f));
        if (Critical)
        {
            YourPoison.gameObject.SetActive(true);//打開受害者劇毒
            // Integer Random.Range(3, 9) gives 3 to 8 turns. The log is written before You.Poison
            // is assigned, and the new count replaces any existing poison rather than adding to
            // it.
            int a = Random.Range(3, 9);
            //  //造成攻擊
            You.Damage(null, NewAtk, true);//給主角傷害
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>劇毒感染</color>，造成<color=#FF0000FF>中毒</color>" +
              a + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
            You.Poison = a; You.BuffRe();//重置數值 
            MusicControl.SEPlay("Poison_A");//音樂
        }
        else
        {
            //  //造成攻擊
            You.Damage(null, NewAtk, false);//給主角傷害
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>劇毒感染</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        yield return new WaitForSeconds(1.3f);//停止一段時間
        //------------
        BattelControl.Map_B(false);//關閉地板
        //------------
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //--------------------------------
    public void Over_Trun(float x)//回合結束
    {
        // Next Speed is Agi × rate rounded up; then the turn counter, Full_Goal and any monster
        // stun are cleared.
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
