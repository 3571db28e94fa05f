/*
 * Runs the Skull Soldier's battle turns. Atk turns Me.Str into InterimStr. Unless Me.Silence is at
 * least 1, it starts the coroutine chosen by SkillTable; when silenced it falls back to a normal
 * attack while SkillOrder still moves on. Skill_Lightning hits four times and silences the player.
 * Skill_Morale sets Me.Fight, which the next Atk consumes for a 1.5–3.1 multiplier. Each coroutine
 * ends with Me.Over_T and Over_Trun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isSkullSoldier : MonoBehaviour
{
    Monster Me;//怪物本身
    _07_BattelControl BattelControl;//戰鬥清單
    isPlayer_All You;//獲得mc的資料
    _04_MusicControl MusicControl;//資料
    /// <summary>
    /// Each effect is switched off and then on within its skill, so every cast activates it afresh.
    /// </summary>
    public GameObject m_Lightning, m_Paralysis, m_Morale;//技能特效

    float InterimStr;//臨時攻擊力

    int SkillOrder = 0;//紀錄目前第幾技能
    /// <summary>
    /// The cycle is normal, Lightning, normal, Morale, Lightning, normal. Morale at index 3 sets
    /// Fight just before the Lightning turn at index 4.
    /// </summary>
    int[] SkillTable = new int[] { 0, 1, 0, 2, 1,0};//記寄技能順學表(0=普通攻擊,1=恐懼閃電,2=士氣提升)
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
        //如沒有被沉默
        if (Me.Silence < 1)
        {
            switch (SkillTable[SkillOrder])//根據順序表內容
            {
                case 0: StartCoroutine(Normal_Atk()); break;//普通攻擊
                case 1: StartCoroutine(Skill_Lightning()); break;//恐懼閃電
                case 2: StartCoroutine(Skill_Morale()); break;//士氣提升
            }
        }
        else//如被沉默
        {
            StartCoroutine(Normal_Atk());//普通攻擊
        }
        //--------------
        SkillOrder += 1;//技能順序自動推算
        if (SkillOrder >= SkillTable.Length) { SkillOrder = 0; }//終點後會從變回開頭
        // True when the entry for the next turn, after the wrap, is a skill.
        BattelControl.m_NextAttack.interactable = (SkillTable[SkillOrder] != 0);//下回合是不是不是普通攻擊
    }
    //-------------------------
    IEnumerator Normal_Atk()//普通攻擊
    {
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        int Your_Hp = You.HP;//取得自己HP
        yield return new WaitForSeconds(0.66f);//停止一段時間
        MusicControl.SEPlay("Warrior/WATK");//音樂
        //造成攻擊
        You.Damage(null, InterimStr, (Random.Range(0, 100) <= Me.Cri_P));//給主角傷害
        yield return new WaitForSeconds(1.5f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.0f);//加速倍率
    }
    //-------------------------
    IEnumerator Skill_Lightning()//恐懼閃電
    {
        BattelControl.Map_B(true);//關閉地板
        //---------------------------
        int isSilence = Random.Range(1, 3);//沉默回合數
        int Your_Hp = You.HP;//取得自己HP
        m_Lightning.gameObject.SetActive(false);//關閉閃電特效
        m_Paralysis.gameObject.SetActive(false);//關閉麻痺特效
        //--------------
        m_Lightning.gameObject.SetActive(true);//打開閃電特效
        MusicControl.SEPlay("SkullSoldier/Sk_1");//音樂
        yield return new WaitForSeconds(0.4f);//停止一段時間
        Me.Anim.Play("Atk", 0, 0.0f);//播放動畫
        yield return new WaitForSeconds(0.66f);//停止一段時間
        m_Paralysis.gameObject.SetActive(true);//打開麻痺特效
        MusicControl.SEPlay("Warrior/WATK");//音樂
        MusicControl.SEPlay("SkullSoldier/Sk_2");//音樂
        //造成4次攻擊
        for (int x = 0; x < 4; x++)
        {
            // Four hits of 0.8 × InterimStr make 3.2 × before crits, each with its own critical
            // roll.
            You.Damage(null, (InterimStr * 0.8f), (Random.Range(0, 100) <= Me.Cri_P));//給主角傷害
            yield return new WaitForSeconds(0.15f);//停止一段時間
        }
        //造成額外負面狀態，沉默!
        You.Silence = isSilence; You.BuffRe();//重置數值        
        yield return new WaitForSeconds(2.0f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>恐懼閃電</color>，造成<color=#FF0000FF>沉默</color>" + isSilence + "回合與<color=#FF0000FF>" +
             (Your_Hp - You.HP) + "</color>傷害!");
        //------------
        BattelControl.Map_B(false);//關閉地板
        //------------
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(0.9f);//加速倍率
    }
    //-------------------------
    IEnumerator Skill_Morale()//士氣提升
    {
        BattelControl.Map_B(true);//關閉地板

        m_Morale.gameObject.SetActive(false);//關閉士氣特效
        //--------------
        Me.Anim.Play("Morale", 0, 0.0f);//播放動畫
        yield return new WaitForSeconds(0.33f);//停止一段時間
        m_Morale.gameObject.SetActive(true);//打開士氣特效
        //獲得額外狀態，鬥志!
        MusicControl.SEPlay("SkullSoldier/Sk_3");//音樂
        // Fight makes the next Atk use the 1.5–3.1 range. Cri_P grows by 3 per cast and nothing
        // here lowers it, so it rises by 3 every six-turn loop. Over_Trun gets 1.4, so Agi 20
        // gives Speed 28.
        Me.Fight = true; Me.Afterimage = 1; Me.Cri_P += 3;
        Me.BuffRe();//重置數值        
        yield return new WaitForSeconds(2.0f);//停止一段時間
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>士氣提升</color>，獲得<color=#FF0000FF>鬥志</color>、<color=#FF0000FF>加速</color>1回合，暴擊率永久加3!");
        //------------
        BattelControl.Map_B(false);//關閉地板
        //------------
        Me.Over_T();//扣除加速狀態        
        //回合結束
        Over_Trun(1.4f);//加速倍率
    }
    //--------------------------------
    public void Over_Trun(float x)//回合結束
    {
        // Next Speed is Agi × rate rounded up. The turn counter and Full_Goal reset, and any
        // monster stun is lifted with its icon.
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
