/*
 * Runs one monster's turns in a turn-based battle. Two self-buff skills feed its normal attack:
 * the catnip skill heals, arms Fight and adds 15 to Lasting, a flat bonus on every later damage
 * roll. The poison skill heals and sets isPaint, so the next normal attack also poisons the player
 * for Lasting/15 turns. Atk rolls the damage base, picks the skill from a repeating table and
 * advances the index. The coroutine then ends the turn through Me.Over_T and Over_Trun. isReset
 * must run first and zeroes Lasting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _111_CatBravo : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;

    public GameObject CA_T_SE;
    public GameObject CA_G;
    public GameObject CA_Paint;
    public GameObject CA_HeadP1;
    public GameObject CA_HeadP2;
    public GameObject CA_PlayerP;

    private float InterimStr;
    /// <summary>
    /// Grows by 15 with each catnip skill and is reset only by isReset. It is added to InterimStr
    /// and sets the poison length.
    /// </summary>
    private int Lasting;
    /// <summary>
    /// Set by the poison skill and consumed by the next normal attack.
    /// </summary>
    private bool isPaint;

    private int SkillOrder;
    /// <summary>
    /// On the first pass the catnip skill runs at index 1 (Lasting 15), poison at 4, catnip again
    /// at 5 (Lasting 30). The normal attack at 6 then poisons for 2 turns.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 1, 0, 0, 2, 1, 0, 0 };
    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
        Lasting = 0;
    }
    //怪物攻擊指令
    public void Atk()
    {
        You = BattelControl.m_Player;
        if (Me.Fight)
        {
            // Lasting is added after the multiplier, so it is never scaled. Lasting 30 with Str 20
            // and a roll of 1.0 gives 50.
            InterimStr = Lasting + Me.Str * Random.Range(1.5f, 3.1f);//最終傷害值
            Me.Fight = false;
        }
        else
        {
            InterimStr = Lasting + Me.Str * Random.Range(0.9f, 1.2f);
        }
        switch (SkillTable[SkillOrder])
        {
            case 0: //普攻
                StartCoroutine(Normal_Atk());
                break;
            case 1://貓草爆炸團(鬥志+回復回血50)
                StartCoroutine(Skill_CatGrass());
                break;
            case 2://武器塗毒(塗毒下次攻擊造成中毒, 恢復回血10)
                StartCoroutine(Skill_PaintPoison());
                break;
        }
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }
    //1.普攻
    IEnumerator Normal_Atk()
    {
        int Your_Hp = You.HP;
        // Four hits at a quarter each add up to InterimStr before crits, and each hit rolls its
        // own crit.
        float NewAtk = InterimStr * 0.25f;//最終傷害值
        Me.Anim.Play("ATK", 0, 0f);//怪物專屬動畫
        CA_T_SE.gameObject.SetActive(false);
        CA_PlayerP.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.4f);
        MusicControl.SEPlay("CatAssassin/CA_NA");
        CA_T_SE.gameObject.SetActive(true);//音效

        for (int x = 0; x < 4; x++)
        {
            You.Damage(null, NewAtk, Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.13f);
        }
        if (isPaint)
        {
            CA_PlayerP.gameObject.SetActive(true);

            MusicControl.SEPlay("Poison_A");//加特效
            // Lasting / 15 is integer division, done before CeilToInt. Lasting 15 gives 1 turn, 30
            // gives 2, and 0 gives 0.
            int a = Mathf.CeilToInt(Lasting / 15);
            You.Poison = a;
            You.BuffRe();
            isPaint = false;
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>中毒</color>" + a + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else
        {
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        yield return new WaitForSeconds(1.5f);
        // The head effects switched on by the poison skill are turned off after every normal
        // attack, painted or not.
        CA_HeadP1.gameObject.SetActive(false);
        CA_HeadP2.gameObject.SetActive(false);

        Me.Over_T();
        Over_Trun(1f);
    }
    //2.貓草嗑爆
    IEnumerator Skill_CatGrass()
    {
        Me.Anim.Play("Skill", 0, 0f);
        BattelControl.Map_B(true);
        CA_G.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.4f);
        CA_G.gameObject.SetActive(true);
        MusicControl.SEPlay("CatAssassin/CA_SS");
        // Arms Fight, so the next Atk uses the 1.5–3.1 roll.
        Me.Fight = true;
        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("CatAssassin/Puru");//採愛爾
        yield return new WaitForSeconds(0.2f);
        // Passes a negative amount to the monster's own Damage, which the log reports as healing
        // 50.
        Me.Damage("增傷", -50f, false);//球自己恢復50
        Me.Afterimage = 1;
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>貓草嗑爆</color>，獲得<color=#FF0000FF>鬥志</color>、<color=#FF0000FF>加速</color>1回合並恢復<color=#FF0000FF>50</color>生命!");

        Lasting += 15;
        Me.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.2f);
    }
    //3.武器塗毒
    IEnumerator Skill_PaintPoison()
    {
        Me.Anim.Play("Skill", 0, 0f);
        BattelControl.Map_B(true);
        CA_Paint.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.4f);
        CA_Paint.gameObject.SetActive(true);
        MusicControl.SEPlay("CatAssassin/CA_SS");
        Me.Fight = true;

        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("Poisoned");//採愛爾
        yield return new WaitForSeconds(0.2f);
        // Like the catnip skill, this passes a negative amount, here logged as healing 10. isPaint
        // is set afterward for the next normal attack.
        Me.Damage("塗毒", -10f, false);
        CA_HeadP1.gameObject.SetActive(true);
        CA_HeadP2.gameObject.SetActive(true);
        isPaint = true;
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>武器塗毒</color>，恢復<color=#FF0000FF>10</color>生命且下次攻擊會讓玩家中毒!");

        yield return new WaitForSeconds(1.5f);

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }
    /*******************************最後回合狀態*************************/
    public void Over_Trun(float x)//下回合結束
    {
        // Catnip's 1.2 makes the next turn faster: Agi 40 gives 48. Any stun on the monster is
        // cleared and its indicator hidden.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);//回合結束重置速度, 小數點進位
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
