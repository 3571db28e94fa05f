/*
 * Runs one monster's turns in a turn-based battle. Atk rolls this turn's base strength, takes the
 * next code from a fixed, repeating skill table and starts the matching coroutine. Each coroutine
 * plays animation, effects and sounds on timed waits, damages the player through Damage and writes
 * a battle-log line with the HP lost. It then calls Me.Over_T and Over_Trun to hand the turn back.
 * isReset must run before Atk because it caches the Monster component and the battle and music
 * controllers that every other member uses.
 */
using UnityEngine;
using System.Collections;

public class _116_Yukihime : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject Go;
    public GameObject SnowBeast1;
    public GameObject SnowBeast2;
    public GameObject Wind;
    public GameObject Heart;
    public GameObject m_Water;

    /// <summary>
    /// Base damage for the current turn, fixed by Atk before a coroutine starts; each skill scales
    /// it by its own multiplier.
    /// </summary>
    float InterimStr;
    /// <summary>
    /// Index into SkillTable of the skill to use on the next call to Atk; it wraps to 0 after the
    /// last entry.
    /// </summary>
    int SkillOrder;
    /// <summary>
    /// Turn rotation of the codes handled by the switch in Atk: 0 normal attack, 1 snow beasts, 2
    /// wind, 3 allure, 4 water. With nine entries the pattern repeats every nine monster turns.
    /// </summary>
    int[] SkillTable = {0,1,0,2,1,0,3,0,4};

    public void isReset() {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk() {
        You = BattelControl.m_Player;
        //獨斷
        if (Me.Fight) {
            InterimStr = Me.Str * UnityEngine.Random.Range(1.5f,3.1f);
            Me.Fight = false;
        }
        else {
            InterimStr = Me.Str * UnityEngine.Random.Range(0.9f,1.2f);
        }
        switch(SkillTable[SkillOrder]) {
            case 0:
                StartCoroutine(Normal_Atk());
                break;
            case 1:
                StartCoroutine(Skill_SnowBeast());
                break;
            case 2:
                StartCoroutine(Skill_Wind());
                break;
            case 3:
                StartCoroutine(Skill_Allure());
                break;
            case 4:
                StartCoroutine(Skill_Water());
                break;
        }
        //跑技能
        SkillOrder += 1;
        if (SkillOrder >= SkillTable.Length) {
            SkillOrder = 0;
        }
        // The next-attack control is enabled only when the coming entry is a skill rather than a
        // normal attack: after the first turn SkillOrder is 1, entry 1 is the snow beasts, so it
        // is enabled.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    IEnumerator Normal_Atk() {
        Me.Anim.Play("Skill2",0,0f);
        // HP is captured before any hit so the log line can report the total lost across all hits
        // as a single difference.
        int Your_Hp = You.HP;
        // Integer Range(0,100) yields 0 to 99, so the test passes for Cri_P + 1 values: Cri_P 10
        // gives an 11 percent critical chance.
        bool Cri = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.35f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");
        You.Damage(null,InterimStr,Cri);
        yield return new WaitForSeconds(2f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    IEnumerator Skill_SnowBeast() {
        Me.Anim.Play("Atk",0,0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        // Effect objects are switched off first so that switching them on again below restarts
        // them from the beginning.
        Go.gameObject.SetActive(false);
        SnowBeast1.gameObject.SetActive(false);
        SnowBeast2.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        SnowBeast1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        Go.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/MM");
        yield return new WaitForSeconds(0.3f);
        SnowBeast2.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        // Five hits at 0.8 strength each, each with its own critical roll, spaced 0.3 s apart.
        for(int x=0;x<5;x++) {
            bool Cri = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null,InterimStr * 0.8f,Cri);
            MusicControl.SEPlay("Yukihime/MMHIT");
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(2f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪獸後援會</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        // Map_B(true) at the start and Map_B(false) here bracket each skill; the normal attack
        // does not call it.
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1f);
    }

    IEnumerator Skill_Wind() {
        Me.Anim.Play("Skill",0,0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        Wind.gameObject.SetActive(false);
        Wind.gameObject.SetActive(true);
        MusicControl.SEPlay("Magician/02wind02");
        yield return new WaitForSeconds(1.2f);
        //擊退
        BattelControl.Player_Turn = BattelControl.Player_Turn * 0.5f;
        float M_x = -140 + (BattelControl.Player_Turn / 500) * 280f;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.8f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1.3f, 0.6f);
        MusicControl.SEPlay("Magician/IceBreak");
        // The first hit carries the 緩速 label at 0.7 strength and never crits; the loop adds three
        // more hits (x = 1, 2, 3) at 0.6, each with its own roll.
        You.Damage("緩速",InterimStr * 0.7f,false);
        for(int x=1;x<4;x++) {
            bool Cri = Random.Range(0, 100) <= Me.Cri_P;
            yield return new WaitForSeconds(0.2f);
            MusicControl.SEPlay("Magician/IceBreak");
            You.Damage(null,InterimStr * 0.6f,Cri);
        }
        yield return new WaitForSeconds(0.2f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.5f);
        You.Freeze = true;
        You.BuffRe();

        yield return new WaitForSeconds(2f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>冰暴術</color>，造成<color=#FF0000FF>擊退</color>、<color=#FF0000FF>緩速</color>與"+ "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }
    
    IEnumerator Skill_Water() {
        Me.Anim.Play("Skill",0,0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        m_Water.gameObject.SetActive(false);
        // Hero speed drives both parts of this skill: it is subtracted from turn progress and
        // divided by 40 to give the per-hit multiplier, so Speed 60 gives 1.5 times strength on
        // each of three hits.
        int YouSpeed = BattelControl.m_Player.isFight_Hero.Speed;
        float SpeedAtk = YouSpeed / 40f;
        yield return new WaitForSeconds(0.3f);
        m_Water.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/Yuki_Water");
        yield return new WaitForSeconds(0.7f);
        //擊退
        BattelControl.Player_Turn = Mathf.Max(0f,BattelControl.Player_Turn - (YouSpeed));
        float M_x = -140 + (BattelControl.Player_Turn / 500) * 280f;
        LeanTween.moveLocalX(BattelControl.SpeedBar_Player, M_x, 0.7f);
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, -1f, 0.6f);

        for(int x=0;x<3;x++) {
            bool Cri = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null,InterimStr * SpeedAtk,Cri);
            yield return new WaitForSeconds(0.25f);
        }
        LeanTween.moveLocalX(BattelControl.m_Player.isFight_Hero.gameObject, 0f, 0.5f);
        yield return new WaitForSeconds(1.2f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>小心地滑</color>，造成<color=#FF0000FF>擊退</color>與"+ "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }

    IEnumerator Skill_Allure() {
        Me.Anim.Play("Skill3",0,0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Heart.gameObject.SetActive(false);
        bool Cri = Random.Range(0, 100) <= Me.Cri_P;
        yield return new WaitForSeconds(0.4f);
        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");
        yield return new WaitForSeconds(0.83f);
        // The single hit is 1.4 times strength with the 清除 label; afterwards the player's Fight,
        // Dragon_Fire, Afterimage and GodShield are zeroed and Freeze is set, all before BuffRe is
        // called.
        You.Damage("清除",InterimStr * 1.4f,Cri);
        You.Fight = false;
        You.Dragon_Fire = 0;
        You.Afterimage = 0;
        You.GodShield = 0;
        You.Freeze = true;
        You.BuffRe();
        MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");
        
        yield return new WaitForSeconds(1f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>雪女魅惑</color>，清除你的所有增益狀態並造成"+ "<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.3f);
    }

    /// <summary>
    /// Ends the monster's turn: next Speed is Agi times the skill's factor rounded up (Agi 37 with
    /// 0.8 gives ceil(29.6) = 30), Monster_Turn and Full_Goal are reset, and a pending monster stun
    /// is cleared along with its indicator.
    /// </summary>
    public void Over_Trun(float x) {
        Me.Speed = Mathf.CeilToInt(Me.Agi * x);
        BattelControl.Monster_Turn = 0;
        BattelControl.Full_Goal = false;
        if (BattelControl.isMonster_Stun)
        {
            BattelControl.isMonster_Stun = false;
            BattelControl.M_Stun.gameObject.SetActive(BattelControl.isMonster_Stun);
        }
    }
}
