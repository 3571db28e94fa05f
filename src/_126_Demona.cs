/*
 * Runs one boss monster's turn in battle. Atk is the entry point: it rolls InterimStr, then starts
 * a coroutine for the next move in a fixed cyclic table. Each coroutine plays effects and sounds,
 * deals timed hits to the current player, and logs the HP lost. isReset must run first, because
 * Atk and every coroutine use the Monster, battle controller and sound controller it caches. Each
 * coroutine that reaches its end calls Me.Over_T and then Over_Trun to hand the turn back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _126_Demona : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject m_Attack;
    public GameObject Go;
    public GameObject m_Virus;
    public GameObject m_Lightning;
    public GameObject m_Night;

    /// <summary>
    /// Per-turn base damage, rolled in Atk and scaled by whichever move that call starts.
    /// </summary>
    private float InterimStr;
    /// <summary>
    /// Index into SkillTable of the move for the next Atk. It starts at 0 and wraps to 0 after the
    /// last entry.
    /// </summary>
    private int SkillOrder;
    /// <summary>
    /// Moves are used in this order, matching the switch in Atk: 0 normal attack, 1 chain, 2 virus,
    /// 3 lightning, 4 night.
    /// </summary>
    private int[] SkillTable = { 0, 1, 2, 3, 1, 4, 0, 2, 0, 4, 3 };

    /// <summary>
    /// Atk dereferences these cached references, so this must be called before the first turn.
    /// </summary>
    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk()
    {
        You = BattelControl.m_Player;

        // Fight is a one-shot boost: it widens the roll to 1.5–3.1 times Str and is cleared here.
        // For example, Str 40 gives 60 to 124 instead of 36 to 48.
        if(Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }
        switch(SkillTable[SkillOrder])
        {
            case 0:
                StartCoroutine(Normal_Atk());
                break;
            case 1:
                StartCoroutine(Skill_Chain());
                break;
            case 2:
                StartCoroutine(Skill_Virus());
                break;
            case 3:
                StartCoroutine(Skill_Lightning());
                break;
            case 4:
                StartCoroutine(Skill_Night());
                break;
        }
        SkillOrder++;
        if(SkillOrder >= SkillTable.Length){SkillOrder = 0;}
        // The next-attack button is disabled only when the upcoming entry is 0. For example, after
        // index 5 (night) comes index 6 (normal), so the button turns off.
        BattelControl.m_NextAttack.interactable = !(SkillTable[SkillOrder] == 0);
    }


    IEnumerator Normal_Atk()//普通攻擊
    {
        // Turning the effect off and on restarts it even if it is still active.
        m_Attack.gameObject.SetActive(false);
        m_Attack.gameObject.SetActive(true);
        // Three equal hits of a third each. Random.Range(0,100) yields 0–99, so each hit crits
        // with chance (Cri_P + 1)%.
        float NewAtk = InterimStr * 0.33f;
        MusicControl.SEPlay("Soul/Soulstrike_3");
        // HP is captured before any hit so the log can report total damage as the difference.
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.51f);
        for(int x = 0;x < 3;x++)
        {
            You.Damage(null,NewAtk,(Random.Range(0,100) <= Me.Cri_P));
            yield return new WaitForSeconds(0.12f);
        }
        yield return new WaitForSeconds(1.5f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_Chain()   //靈魂枷鎖
    {   
        Me.Anim.Play("Atk", 0 , 0);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);  
        Go.gameObject.SetActive(false);
        // Subtracting 50 means rolls up to Cri_P + 50 crit. For example, Cri_P 20 crits on rolls
        // 0–70, a 71% chance.
        bool C = Random.Range(0,100) - 50 <= Me.Cri_P;

        // Per-hit damage is InterimStr times the HP ratio, capped at 0.4. Three hits plus the
        // final triple hit total six times this value, and only the last hit uses C.
        float NewAtk = InterimStr * Mathf.Min(0.4f,Your_Hp / You.MaxHP);
        Go.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);         
        You.Damage(null,NewAtk,false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.15f);
        You.Damage(null,NewAtk,false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.25f);
        You.Damage(null,NewAtk,false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.65f);
        You.Damage(null,NewAtk * 3f,C);
        MusicControl.SEPlay("Demona/Chain");

        MusicControl.SEPlay("Demona/D_HA");
        yield return new WaitForSeconds(1.7f);

        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>靈魂枷鎖</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }
    IEnumerator Skill_Virus() 
    {
        Me.Anim.Play("Skill1", 0, 0);
        int Your_Hp = You.HP;
        // Poison lasts 7 turns plus a tenth of the hero's Atk rounded up. For example, Atk 25
        // gives 7 + 3 = 10.
        int PoisonT = 7 + Mathf.CeilToInt(BattelControl.m_Player.isFight_Hero.Atk * 0.1f);
        BattelControl.Map_B(true); 
        m_Virus.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        m_Virus.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("Demona/V_M2");
        yield return new WaitForSeconds(0.2f); 
        MusicControl.SEPlay("Demona/D_HA2");
        float NewAtk = InterimStr * 0.6f;
        for(int x = 0;x < 4;x++)
        {
            bool C = Random.Range(0,100) <= Me.Cri_P;
            You.Damage(null,NewAtk,C);
            yield return new WaitForSeconds(0.3f);
        }

        // A final non-crit hit of the full InterimStr tagged as poison. Then Poison is set, with
        // BuffRe called after the status change.
        You.Damage("中毒",InterimStr,false);
        MusicControl.SEPlay("Poison_A");
        You.Poison = PoisonT;
        You.BuffRe();

        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑噬菌</color>，造成<color=#FF0000FF>中毒</color>"+PoisonT+"回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);        
    }
    IEnumerator Skill_Lightning()           //囚禁酷刑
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
        float NewAtk = 0f;
        // Poisoned targets take 1.5 times InterimStr per hit. The table places this move right
        // after the first virus, so the bonus applies unless Poison has dropped to 0 in between.
        if(You.Poison >0)
        {
            NewAtk = InterimStr * 1.5f;
        }
        else
        {
            NewAtk = InterimStr;
        }
        for(int x = 0;x < 4;x++)
        {
            bool C = Random.Range(0,100) <= Me.Cri_P;
            You.Damage(null,NewAtk,C);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>囚禁酷刑</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);    
    }
    IEnumerator Skill_Night()           //黑夜恐懼
    {
        BattelControl.Map_B(true);  
        m_Night.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        m_Night.gameObject.SetActive(true);
        // The player is moved back on z for the effect and restored to z 0 near the end.
        BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f,2f,-7f);
        yield return new WaitForSeconds(0.5f);  

        BattelControl.GameControl.CameraShake.Play("CameraShake",0,0);
        MusicControl.SEPlay("wolf_Eyes");
        MusicControl.SEPlay("Demona/D_HA2");
        You.Damage("沉默",InterimStr,false);
        // If this hit leaves HP at 0 or below, none of the steps below run: the position restore,
        // the backdrop reset and the turn hand-back.
        if(You.HP >0)
        {
            int NextPlayer = 99;
            // Numbers 1 to 3 are swapped out through ForceChange_Pos with the mapped value 1, 2 or
            // 0. A higher number keeps its place but still gets slow and silence.
            if(BattelControl.m_Player.isFight_Hero.Number_Player <= 3)
            {
                switch(BattelControl.m_Player.isFight_Hero.Number_Player)
                {
                    case 1://亞莉亞
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster+"對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合且亞莉亞被嚇跑了!"); 
                        break;
                    case 2://蕾諾
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster+"對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合且萊諾被嚇跑了!"); 
                        break;

                    case 3://夏佐
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster+"對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合且夏佐被嚇跑了!"); 
                        break;
                }
                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                // The speed-bar sprite and name label are reloaded from whichever hero is now in
                // isFight_Hero.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed") ;
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                You.Freeze = true;
                You.Silence = 2;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            else
            {                
                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster+"對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>沉默</color>2回合，但嚇不跑BOSS角色!");
                You.Freeze = true;
                You.Silence = 2;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f,2f,0f);
            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(1.4f);            
        }
    }
    /// <summary>
    /// Speed becomes Agi times the move's factor, rounded up. For example, Agi 45 with 1.4 gives
    /// 63. The turn counter and Full_Goal are reset, and any stun is cleared along with its icon.
    /// </summary>
    public void Over_Trun(float x)
    {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if(BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
