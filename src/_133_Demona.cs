/*
 * Runs the actions of one boss monster in a turn-based battle. isReset must run first, because it
 * caches the Monster, the battle controller and the music controller. Each time Atk is called, it
 * rolls a strength for this action into InterimStr and starts the coroutine for the next entry of
 * a fixed, repeating skill table. Each coroutine plays effects and sounds, damages the party
 * through timed waits and writes the HP lost to the battle note. It then calls Me.Over_T and
 * Over_Trun to hand the turn back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class _133_Demona : MonoBehaviour
{
    //----------------隨機攻擊參數------------------
    Monster Me;                         //怪物參數
    _07_BattelControl BattelControl;    //戰鬥控制器
    isPlayer_All You;                   //玩家小隊角色狀態的總集合
    _04_MusicControl MusicControl;      //音樂控制器

    public GameObject m_Attack;         //普通攻擊
    public GameObject Go;               //鎖鏈念動-靈魂枷鎖

    public GameObject m_Virus;          //黑噬菌 - 瘟疫侵蝕Prefab
    public GameObject m_Lightning;      //囚禁酷刑  - 死神緊縛的慾望Prefab
    public GameObject m_Night;          //黑夜恐懼 - 暗夜恐懼的深淵Prefab

    /// <summary>
    /// Strength for the current action. Atk sets it before starting a coroutine, and every skill
    /// scales its damage from it.
    /// </summary>
    float InterimStr;



    //------------------------攻擊-------------------------
    int SkillOrder = 0;             //技能順序
    /// <summary>
    /// The monster's moves repeat in this fixed cycle of 11 entries. SkillOrder indexes it and
    /// wraps back to 0 after the last entry.
    /// </summary>
    int[] SkillTable =
    {
        0,1,2,3,1,4,0,2,0,4,3
    }; //0.普通 1.鎖鏈念動 2.瘟疫侵蝕 3.死神緊縛的慾望 4.暗夜恐懼 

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
    public void Atk()
    {
        // The target is re-read from the battle controller each turn rather than cached in
        // isReset.
        You = BattelControl.m_Player;
        // A set Fight flag gives a single boosted action at 1.5 to 3.1 times Str. The flag is then
        // cleared, so later turns return to the 0.9 to 1.2 range.
        if (Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        { 
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }

       switch (SkillTable[SkillOrder])
        {
            case 0:
                StartCoroutine(Normal_Atk());               //普通攻擊
                break;
            case 1:
                StartCoroutine(Skill_Chain());              //鎖鏈念動 - 靈魂枷鎖
                break;
            case 2:
                StartCoroutine(Skill_Virus());              //黑噬菌 - 瘟疫侵蝕
                break;
            case 3:
                StartCoroutine(Skill_Lightning());          //囚禁酷刑  - 死神緊縛的慾望
                break;
            case 4:
                StartCoroutine(Skill_Night());              //黑夜恐懼 - 暗夜恐懼
                break;
        }
        // The index moves on before the skill coroutine's first wait, so the next entry is already
        // chosen while this action plays.
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }
        // The button reflects the upcoming move. After index 10 the index wraps to 0, whose entry
        // is a normal attack, so the button becomes non-interactable.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

	///<summary>
    /// 普通攻擊
    ///</summary>
    IEnumerator Normal_Atk()
    {
        // Turning the effect object off and on restarts its effect even when it was left active by
        // the previous cast.
        m_Attack.gameObject.SetActive(false);
        m_Attack.gameObject.SetActive(true);

        // Three hits at a third of the strength add up to about one InterimStr before the target's
        // own handling.
        float NewAtk = InterimStr * 0.33f;
        MusicControl.SEPlay("Soul/Soulstrike_3");

        // HP is sampled before any hit, so the logged damage is the total of all hits.
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.51f);
        for (int x = 0; x < 3; x++)
        {
            // Random.Range with ints excludes the upper bound, so rolls run 0 to 99. With Cri_P
            // 10, the 11 rolls from 0 to 10 crit.
            You.Damage(null, NewAtk, Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.12f);    
        }

        yield return new WaitForSeconds(1.5f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>"+ (Your_Hp - You.HP)+"</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }

    #region-----------------------------技能分區----------------------------------
    /// <summary>
    /// 鎖鏈念動 - 靈魂枷鎖
    /// </summary>
    IEnumerator Skill_Chain()
    {
        Me.Anim.Play("Atk", 0, 0);

        int Your_Hp = You.HP;
        // Map_B is switched on for the whole skill and switched off again just before the turn is
        // closed.
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        // Subtracting 70 from the roll widens the crit window. With Cri_P 10, every roll up to 80
        // crits, which is 81 of 100. Only the final hit uses this result.
        bool C = Random.Range(0, 100) - 70 <= Me.Cri_P;

        // The per-hit value is capped at 0.4 of InterimStr.
        float NewAtk = InterimStr * Mathf.Min((0.4f), Your_Hp / You.MaxHP);

        Go.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.15f);
        // Three plain hits are followed by a triple-strength hit, so the total is six times
        // NewAtk. With InterimStr 100 and the cap reached, that is 40, 40, 40 and 120.
        You.Damage(null, NewAtk, false);
        MusicControl.SEPlay("Demona/Chain");

        yield return new WaitForSeconds(0.15f);
        You.Damage(null, NewAtk, false);
        MusicControl.SEPlay("Demona/Chain");

        yield return new WaitForSeconds(0.25f);
        You.Damage(null, NewAtk, false);
        MusicControl.SEPlay("Demona/Chain");

        yield return new WaitForSeconds(0.65f);
        You.Damage(null, NewAtk * 3, C);
        MusicControl.SEPlay("Demona/Chain");
        MusicControl.SEPlay("Demona/D_HA");

        yield return new WaitForSeconds(1.7f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>靈魂枷鎖</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }

    /// <summary>
    /// 黑噬菌 - 瘟疫侵蝕
    /// </summary>
    IEnumerator Skill_Virus()
    {
        Me.Anim.Play("Skill1", 0, 0);

        int Your_Hp = You.HP;
        // The poison length comes from the current hero's Atk, not the monster's. With a hero Atk
        // of 25, it is 7 + ceil(2.5) = 10.
        int PoisonT = 7 + Mathf.CeilToInt( BattelControl.m_Player.isFight_Hero.Atk * 0.1f);

        BattelControl.Map_B(true);
        m_Virus.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        m_Virus.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("Demona/V_M2");

        yield return new WaitForSeconds(0.2f);
        MusicControl.SEPlay("Demona/D_HA2");

        float NewAtk = InterimStr * 0.6f;
        // Four hits at 0.6 strength, each with its own crit roll, are followed by a full-strength
        // hit tagged with the poison label.
        for (int x = 0; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;

            You.Damage(null, NewAtk, C);
            yield return new WaitForSeconds(0.3f);
        }
        You.Damage("中毒", InterimStr, false);
        MusicControl.SEPlay("Poison_A");
        // The poison counter is replaced, not added to, and BuffRe then runs with the new value.
        You.Poison = PoisonT;
        You.BuffRe();
        yield return new WaitForSeconds(1.5f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑噬菌</color>，造成<color=#FF0000FF>中毒</color>"+ PoisonT +"回合與<color=#FF0000FF>"+ (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }


    /// <summary>
    /// 囚禁酷刑 - 死神緊縛的慾望
    /// </summary>
    IEnumerator Skill_Lightning()
    {
        Me.Anim.Play("Skill2", 0, 0);

        int Your_Hp = You.HP;

        m_Lightning.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(0.2f);
        MusicControl.SEPlay("Demona/D_HA");
        yield return new WaitForSeconds(0.8f);

        m_Lightning.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("SkullSoldier/Sk_2");

        float NewAtk = 0;
        // A poisoned target takes double strength on all four hits. In the table, this skill at
        // index 3 comes right after the virus skill at index 2.
        if (You.Poison > 0)
        {
            NewAtk = InterimStr * 2;
        }
        else
        {
            NewAtk = InterimStr;
        }

        for (int x = 0; x < 4; x++)
        {
            bool C = Random.Range(0, 100) <= Me.Cri_P;

            You.Damage(null, NewAtk, C);
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1.5f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>囚禁酷刑</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }

    /// <summary>
    /// 暗夜恐懼
    /// </summary>
    IEnumerator Skill_Night()
    {
        BattelControl.Map_B(true);
        m_Night.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        m_Night.gameObject.SetActive(true);

        // The party is pushed back along z for the effect and returned to z 0 near the end.
        BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2f, -7f);
        yield return new WaitForSeconds(0.5f);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0);
        MusicControl.SEPlay("wolf_Eyes");
        MusicControl.SEPlay("Demona/D_HA2");
        You.Damage("沉默", InterimStr, false);
        //-------------------------------玩家非主角跑掉
        if (You.HP > 0)
        {
            int NextPlayer = 99;
            // Only heroes numbered 3 or below are forced out. Other heroes stay in place and take
            // the same debuffs.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3)
            {
                switch (BattelControl.m_Player.isFight_Hero.Number_Player)
                {
                    case 1:
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>3回合且亞莉亞被嚇跑了!");
                        break;
                    case 2:
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>3回合且萊諾被嚇跑了!");
                        break;
                    case 3:
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>3回合且夏佐被嚇跑了!");
                        break;
                }
                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                // isFight_Hero is read after ForceChange_Pos, so the speed icon and name shown
                // belong to the hero who replaced the one that fled.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                // Freeze and a 3-turn Silence are set before BuffRe so the buff display picks them
                // up. The count matches the 3 turns in the log text.
                You.Freeze = true;
                You.Silence = 3;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            else
            {
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>3回合，但嚇不跑BOSS角色!");
                You.Freeze = true;
                You.Silence = 3;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2f, 0f);
            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(1.5f);
        }

    }
    #endregion

    /// <summary>
    /// 結束怪物行動
    /// </summary>
    public void Over_Trun(float x)
    {
        // The factor sets the monster's next speed from Agi, rounded up. With Agi 40, factor 1.1
        // gives 44 and factor 1.5 gives 60, so heavier skills change the next speed by more.
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;

        // A pending monster stun is consumed here, and its indicator is hidden to match the
        // cleared flag.
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
