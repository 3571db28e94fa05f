/*
 * Runs one monster's turns in a turn-based battle. Each Atk call rolls a damage base, picks the
 * next of four skills from a repeating table and starts its coroutine. Each coroutine times
 * animations, effect objects and sounds, damages the player and writes the HP lost to the battle
 * log. It then ends the turn through Me.Over_T and Over_Trun. The ice skills pair up: the howl
 * sets the player's Freeze flag, and the claw deals heavier hits when that flag is set. isReset
 * must run first to fill the Monster, battle-controller and music references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _109_SilverWolf : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;

    public GameObject Eyes;
    public GameObject Clow;
    public GameObject IceHowling;
    public GameObject IceHowling2;

    private float InterimStr;
    private int SkillOrder;
    /// <summary>
    /// Entries are 0 normal, 1 aura, 2 howl and 3 ice claw, with nine entries per cycle. On the
    /// first pass, index 1 (howl) is followed by index 2 (claw), so the claw lands right after
    /// Freeze has been set.
    /// </summary>
    private int[] SkillTable = new int[] { 0, 2, 3, 0, 1, 0, 3, 0, 2 };
    public void isReset()
    {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }
    //怪物攻擊指令
    public void Atk()
    {
        You = BattelControl.m_Player;
        // An armed Fight flag gives one turn of the 1.5–3.1 roll instead of 0.9–1.2 and is then
        // cleared.
        if (Me.Fight)
        {
            InterimStr = Me.Str * Random.Range(1.5f, 3.1f);//最終傷害值
            Me.Fight = false;
        }
        else
        {
            InterimStr = Me.Str * Random.Range(0.9f, 1.2f);
        }
        switch (SkillTable[SkillOrder])
        {
            case 0:    //普攻
                StartCoroutine(Normal_Atk());
                break;
            case 1:
                StartCoroutine(Skill_Eyes());
                break;
            case 2:
                StartCoroutine(Skill_Howling());
                break;
            case 3:
                StartCoroutine(Skill_IceClow());
                break;
        }
        SkillOrder++;
        if (SkillOrder >= SkillTable.Length)
        {
            SkillOrder = 0;
        }

        // The button state is chosen from the skill after the one just started: it is disabled
        // only when that skill is a normal attack.
        if (SkillTable[SkillOrder] == 0)
        {
            BattelControl.m_NextAttack.interactable = false;
        }
        else
        {
            BattelControl.m_NextAttack.interactable = true;
        }
    }
    //1.普攻
    IEnumerator Normal_Atk()
    {
        Me.Anim.Play("Atk", 0, 0f);//怪物專屬動畫
        // Rolls run 0–99, so a Cri_P of 30 crits on 31 of 100 rolls.
        bool C = Random.Range(0, 100) <= Me.Cri_P;
        int Your_Hp = You.HP;

        yield return new WaitForSeconds(0.5f);
        You.Damage(null, InterimStr, C);
        MusicControl.SEPlay("wolf_attack");//特效音效
        yield return new WaitForSeconds(0.8f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1f);//下回合速度%
    }
    //2.狼族氣場
    IEnumerator Skill_Eyes()
    {
        // The aura effect is switched off, then back on after the wait, so it starts over each
        // time.
        Eyes.gameObject.SetActive(false);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(0.5f);
        Eyes.gameObject.SetActive(true);

        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0f);//畫面震動
        MusicControl.SEPlay("wolf_Eyes");//音效
        // The aura hit never crits and carries the silence tag. Everything after it runs only
        // while the player's HP stays above 0.
        You.Damage("沉默", InterimStr, false);
        if (You.HP > 0)
        {
            // Heroes numbered 1 to 3 are forced out: 1 maps to 1, 2 to 2 and 3 to 0, and that
            // value goes to ForceChange_Pos. Larger numbers take the else branch and are only
            // silenced.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3)
            {
                int NextPlayer = 99;
                switch (BattelControl.m_Player.isFight_Hero.Number_Player)
                {
                    case 1:
                        NextPlayer = 1;//ARiA
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>3回合且亞莉亞被嚇跑了!");
                        break;
                    case 2:
                        NextPlayer = 2;//Leyna
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>3回合且萊諾被嚇跑了!");
                        break;
                    case 3:
                        NextPlayer = 0;//夏佐
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>3回合且夏佐被嚇跑了!");
                        break;
                }
                BattelControl.m_Player.ForceChange_Pos(NextPlayer);

                // isFight_Hero is read again after the change, so the speed-bar sprite and the
                // name label follow whoever now fights. If the new hero's number is 2, the sprite
                // loads from Image/Speed/Player2_Speed.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + BattelControl.m_Player.isFight_Hero.Number_Player + "_Speed");
                BattelControl.SpeedBar_Player.GetComponent<Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;

                // Silence lasts three turns here, one more than the other silencing skills in this
                // battle code. The wait after it is twice the else branch's, 3 s against 1.5 s.
                You.Silence = 3;
                You.BuffRe();
                yield return new WaitForSeconds(3f);
            }
            else
            {
                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>狼族氣場</color>，造成<color=#FF0000FF>沉默</color>3回合，但嚇不跑BOSS角色!");
                You.Silence = 3;
                You.BuffRe();
                yield return new WaitForSeconds(1.5f);
            }
            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(1f);
        }
    }
    //3.狼族嚎叫(冰球)
    IEnumerator Skill_Howling()
    {
        int Your_Hp = You.HP;
        Me.Anim.Play("Howling", 0, 0f);
        BattelControl.Map_B(true);
        // Each of the three hits rolls its own crit with the roll lowered by 40. With Cri_P 10,
        // rolls 0–50 crit, 51 chances in 100.
        bool C0 = Random.Range(0, 100) - 40 <= Me.Cri_P;
        bool C1 = Random.Range(0, 100) - 40 <= Me.Cri_P;
        bool C2 = Random.Range(0, 100) - 40 <= Me.Cri_P;
        IceHowling.gameObject.SetActive(false);
        IceHowling2.gameObject.SetActive(false);
        IceHowling2.gameObject.SetActive(true);

        MusicControl.SEPlay("SnowWolf/SW_SS");
        yield return new WaitForSeconds(0.5f);
        MusicControl.SEPlay("SnowWolf/SW_S");//音效
        IceHowling.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.4f);
        // Only the first hit carries the slow tag. Freeze is set right after it, before the two
        // plain hits.
        You.Damage("緩速", InterimStr * 1.2f, C0);
        You.Freeze = true;
        You.BuffRe();
        yield return new WaitForSeconds(0.4f);
        You.Damage(null, InterimStr * 1.2f, C1);
        yield return new WaitForSeconds(0.4f);
        You.Damage(null, InterimStr * 1.2f, C2);
        yield return new WaitForSeconds(1.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>吹雪</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.2f);
    }
    //4.冰晶爪
    IEnumerator Skill_IceClow()
    {
        Me.Anim.Play("Atk", 0, 0f);
        BattelControl.Map_B(true);
        int Your_Hp = You.HP;
        bool C1 = Random.Range(0, 100) <= Me.Cri_P;
        bool C2 = Random.Range(0, 100) <= Me.Cri_P;
        float NewAtk;
        // Freeze is checked once, before either hit. With InterimStr 20, both hits deal 60 on a
        // frozen player and 32 otherwise, before crits.
        if (You.Freeze)
        {
            NewAtk = InterimStr * 3f;
        }
        else
        {
            NewAtk = InterimStr * 1.6f;
        }
        Clow.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Clow.gameObject.SetActive(true);

        MusicControl.SEPlay("wolf_attack");
        MusicControl.SEPlay("SnowWolf/SW_H");//音效
        You.Damage(null, NewAtk, C1);
        yield return new WaitForSeconds(0.5f);
        You.Damage(null, NewAtk, C2);

        yield return new WaitForSeconds(1.0f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰晶爪</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }
    /*******************************最後回合狀態*************************/
    public void Over_Trun(float x)//下回合結束
    {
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
