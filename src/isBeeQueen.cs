/*
 * Runs the actions of a queen-bee monster. isReset caches the Monster and the controllers and must
 * be called before N_Atk. Each N_Atk rolls InterimStr, then picks one of four actions at equal
 * odds. Each action runs as a coroutine that plays effects, applies damage or self-effects, calls
 * Me.Over_T and then Over_Trun. Two skills grow stronger as the battle's Player_Turn value rises.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class isBeeQueen : MonoBehaviour
{
    //----------------隨機攻擊參數------------------
    Monster Me;                         //怪物參數
    _07_BattelControl BattelControl;    //戰鬥控制器
    isPlayer_All You;                   //玩家小隊角色狀態的總集合
    _04_MusicControl MusicControl;      //音樂控制器

    public GameObject Skill_Speed;      //飛舞
    public GameObject Skill_Army;       //女王禁衛軍
    public GameObject Skill_Solemn;     //莊嚴懲擊
    public GameObject Skill_Cure;       //蜂王蜜

    float InterimStr;

    /// <summary>
    /// 自己的屬性
    /// </summary>
    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

	///<summary>
    /// 進行攻擊
    /// </summary>
    public void N_Atk()
    {
        You = BattelControl.m_Player;
        // Fight gives one action at 1.5 to 3.1 times Str and is then cleared. The dance skill sets
        // it again, so the action after a dance is boosted.
        if (Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        { 
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

       // The int overload excludes 4, so cases 0 to 3 each have a one-in-four chance.
       switch (Random.Range(0,4))
        {
            case 0:
                SpecialAtk(0);                //莊嚴懲擊
                break;
            case 1:
                print("女王蜂 - 飛舞!!");
                Me.Anim.Play("Dance", 0, 0);
                StartCoroutine(M_Dance());          //飛舞
                break;
            case 2:
                SpecialAtk(1);            //女王禁衛兵
                break;
            case 3:
                print("女王蜂 - 蜂王蜜!!");
                Me.Anim.Play("Cure", 0, 0);
                StartCoroutine(M_Cure());           //蜂王蜜
                break;
        }
    }

    /// <summary>
    /// 特殊綜合攻擊
    /// </summary>
    /// <param name="x">0特殊 1巨攻</param>
    public void SpecialAtk(int x )
    {
        if (x == 0)
        {
            print("女王蜂 - 莊嚴懲擊!!");
            Me.Anim.Play("Skill2", 0, 0);
            StartCoroutine(M_Solemn());
        }
        else
        {
            print("女王蜂 - 女王禁衛軍!!");
            Me.Anim.Play("Skill1", 0, 0);
            StartCoroutine(M_ArmyS());
        }
    }

    /// <summary>
    ///  蜜蜂軍團 - 女王禁衛軍
    /// </summary>
    /// <returns></returns>
    IEnumerator M_ArmyS()
    {
        BattelControl.Map_B(true);
        // D rises with the controller's Player_Turn value. With 250, D is 0.5, and each of the six
        // hits deals 0.9 times InterimStr.
        float D = BattelControl.Player_Turn / 500f;
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);
        for (int x = 0; x < 6; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;
            MusicControl.SEPlay("BEE_hit");
            You.Damage(null, InterimStr * (D + 0.4f), C);
            yield return new WaitForSeconds(0.42f);
        }
        yield return new WaitForSeconds(0.3f);
        Me.Over_T();
        yield return new WaitForSeconds(1f);
        BattelControl.Map_B(false);
        Over_Trun(1f);
    }
    /// <summary>
    /// 飛舞
    /// </summary>
    /// <returns></returns>
    IEnumerator M_Dance()
    {
        Skill_Speed.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(1f);
        // The dance changes no HP. It sets three afterimages, lifts Freeze and re-arms Fight for a
        // boosted next action.
        Me.Afterimage = 3;
        Me.Freeze = false;
        Me.Fight = true;
        Me.BuffRe();
        MusicControl.SEPlay("Archer/ef_entry");
        yield return new WaitForSeconds(0.4f);
        Skill_Speed.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        Me.Over_T();
        yield return new WaitForSeconds(1f);
        BattelControl.Map_B(false);
        // Factor 1.2 sets the next speed to 1.2 times Agi, the highest of this monster's factors.
        Over_Trun(1.2f);
    }


    /// <summary>
    /// 莊嚴懲擊 
    /// </summary>
    IEnumerator M_Solemn()  
    {
        BattelControl.Map_B(true);
        // Here D is scaled 40 times larger than in the army skill. With Player_Turn 250, D is 20,
        // which raises the crit threshold to Cri_P + 50 and the damage multiplier to 2.5 + 1 =
        // 3.5.
        float D = BattelControl.Player_Turn / 500f * 40f;
        bool C = Random.Range(0, 100) <= Me.Cri_P + D + 30f;
        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_Solemn");
        yield return new WaitForSeconds(2.3f);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.2f);
        // The crit outcome also sets the silence length: 2 turns on a crit and 1 turn otherwise.
        if (C)
        {
            You.Damage("沉默", InterimStr * (2.5f + D * 0.05f), true);
            You.Silence = 2;
        }
        else
        { 
            You.Damage("沉默", InterimStr * (2.5f + D * 0.05f), false);
            You.Silence = 1;
        }
        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        You.BuffRe();

        yield return new WaitForSeconds(0.8f);
        Me.Over_T();
        yield return new WaitForSeconds(1f);
        BattelControl.Map_B(false);
        Over_Trun(0.9f);


    }

    IEnumerator M_Cure()
    {
        BattelControl.Map_B(true);
        Skill_Cure.gameObject.SetActive(false);
        Skill_Cure.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/BQ_C");
        yield return new WaitForSeconds(0.8f);
        for (int x = 0; x < 7; x++)
        {
            MusicControl.SEPlay("BeeQueen/BQ_C2");
            // Seven calls pass the negated Poison_Damege as the amount, spaced 0.7 seconds apart.
            Me.Damage(null, -Me.Poison_Damege, false);
            yield return new WaitForSeconds(0.7f);
        }

        Me.Over_T();
        yield return new WaitForSeconds(1f);
        BattelControl.Map_B(false);
        Over_Trun(1f);

    }

    /// <summary>
    /// 結束怪物行動
    /// </summary>
    public void Over_Trun(float x)
    {
        // The factor sets the next speed from Agi, rounded up. This monster uses 1 for the army
        // and cure skills, 1.2 for the dance and 0.9 for the solemn strike.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;

        // A pending stun is cleared at the end of the action, and its indicator is hidden to
        // match.
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
