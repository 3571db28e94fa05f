/*
 * Runs this monster's turns from a five-entry rotation: Atk fixes InterimStr, picks a normal
 * attack, a self shield or a shield bash, and starts its coroutine. Each coroutine logs the result
 * and ends with Me.Over_T and Over_Trun. isReset must run first. The normal attack reads the
 * player's speed-bar position to choose its hit count, and the bash can stun the player depending
 * on the hero's Def.
 */
using UnityEngine;
using System.Collections;

public class _119_Cavalry : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject m_Shield;
    public GameObject SLSD;

    float InterimStr;
    /// <summary>
    /// Last X position read from the player's speed bar; it is set only by Normal_Atk.
    /// </summary>
    public float YouPos;
    int SkillOrder;
    /// <summary>
    /// Codes 0 normal attack, 1 shield up, 2 shield bash; normal attacks take three of every five
    /// turns.
    /// </summary>
    int[] SkillTable = {0,2,0,1,0};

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
                StartCoroutine(Skill_ShieldUP());
                break;
            case 2:
                StartCoroutine(Skill_ShieldATK());
                break;
        }
        //跑技能
        SkillOrder += 1;
        if (SkillOrder >= SkillTable.Length) {
            SkillOrder = 0;
        }
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    IEnumerator Normal_Atk() {
        Me.Anim.Play("Atk",0 ,0f);
        // Each hit is half strength: two hits normally, three when the player's speed bar sits
        // left of zero. The total is therefore 1.0 or 1.5 times InterimStr.
        float newATK = InterimStr * 0.5f;
        int Your_Hp = You.HP;
        //特別招數 
        YouPos = BattelControl.SpeedBar_Player.transform.localPosition.x;
        int Hits = 2;
        if (YouPos < 0) {
            Hits = 3;
        }
        yield return new WaitForSeconds(0.5f);
        MusicControl.SEPlay("Warrior/WATK");
        
        for(int Hit=0; Hit < Hits; Hit++) {
            You.Damage(null,newATK,UnityEngine.Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.4f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    IEnumerator Skill_ShieldUP() {
        m_Shield.gameObject.SetActive(false);
        Me.Anim.Play("Shield",0,0f);
        BattelControl.Map_B(true);
        yield return new WaitForSeconds(0.5f);
        m_Shield.gameObject.SetActive(true);
        // Integer Random.Range excludes the upper bound, so the shield lasts 1, 2 or 3 turns.
        int Shield_Turns = UnityEngine.Random.Range(1,4);
        Me.GodShield = Shield_Turns;
        Me.BuffRe();
        MusicControl.SEPlay("GodShield");
        
        yield return new WaitForSeconds(1.4f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "施展<color=#A43BF2FF>堅盾防禦</color>，獲得<color=#FF0000FF>堅盾</color>" + Shield_Turns + "回合!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(1.1f);
    }

    IEnumerator Skill_ShieldATK() {
        int Your_Hp = You.HP;
        Me.Anim.Play("Skill",0,0f);
        BattelControl.Map_B(true);
        SLSD.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.65f);
        MusicControl.SEPlay("SkullSoldier/SSD");
        // The stun lands when the 0..99 roll exceeds the hero's Def: Def 30 succeeds on rolls 31
        // to 99, a 69 percent chance, and Def 99 or more never stuns.
        bool S = UnityEngine.Random.Range(0, 100) > You.isFight_Hero.Def;
        if (S) {
            // The stun branch hits for 2.4 times strength and sets the player stun flag and icon;
            // the other branch hits for 1.5. Each branch logs right after its hit, so the HP
            // difference already includes it.
            You.Damage("暈眩",InterimStr * 2.4f,UnityEngine.Random.Range(0, 100) <= Me.Cri_P);
            BattelControl.isPlayer_Stun = true;
            BattelControl.P_Stun.gameObject.SetActive(true);
            MusicControl.SEPlay("_stun");
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>盾擊</color>，造成<color=#FF0000FF>暈眩</color>與" + 
            	"<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else {
            You.Damage(null,InterimStr * 1.5f,UnityEngine.Random.Range(0, 100) <= Me.Cri_P);
            BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>盾擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        SLSD.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    /// <summary>
    /// Next Speed is ceil(Agi * x), so Agi 50 with 0.9 gives 45; the monster's turn counter and
    /// Full_Goal are reset and any monster stun is cleared.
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
