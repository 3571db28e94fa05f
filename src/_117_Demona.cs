/*
 * Runs this monster's turns: Atk fixes InterimStr, selects the next code from a repeating table
 * and starts one coroutine that deals timed hits, logs the HP lost and ends with Me.Over_T and
 * Over_Trun. isReset must run first to cache the Monster and the controllers. Besides damage, the
 * skills apply poison, silence and Freeze, and one can force the active hero to swap out.
 */
using UnityEngine;
using System.Collections;

public class _117_Demona : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject m_Attack;
    public GameObject Go;
    public GameObject m_Virus;
    public GameObject m_Night;

    float InterimStr;
    int SkillOrder;
    /// <summary>
    /// Eleven-entry rotation: code 0 normal attack, 1 chain, 2 virus, 4 night; code 3 does not
    /// occur.
    /// </summary>
    int[] SkillTable = {0,1,2,0,4,1,0,0,2,0,4};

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
                StartCoroutine(Skill_Chain());
                break;
            case 2:
                StartCoroutine(Skill_Virus());
                break;
            case 4:
                StartCoroutine(Skill_Night());
                break;
        }
        //跑技能
        SkillOrder += 1;
        if (SkillOrder >= SkillTable.Length) {
            SkillOrder = 0;
        }
        // Enabled only when the coming entry is not a normal attack.
        BattelControl.m_NextAttack.interactable = SkillTable[SkillOrder] != 0;
    }

    IEnumerator Normal_Atk() {
        m_Attack.gameObject.SetActive(false);
        m_Attack.gameObject.SetActive(true);
        // Three hits at a third of strength each, about 0.99 of InterimStr in total, each with its
        // own critical roll.
        float NewAtk = InterimStr * 0.33f;
        MusicControl.SEPlay("Soul/Soulstrike_3");
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.51f);
        for(int x=0;x<3;x++) {
            You.Damage(null,NewAtk,UnityEngine.Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.12f);
        }
        
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    IEnumerator Skill_Chain() {
        Me.Anim.Play("Atk", 0, 0f);
        int Your_Hp = You.HP;
        BattelControl.Map_B(true);
        Go.gameObject.SetActive(false);
        // Subtracting 30 from the 0..99 roll widens the window: Cri_P 10 passes on rolls 0 to 40,
        // a 41 percent chance. Only the final hit uses it.
        bool Cri = UnityEngine.Random.Range(0, 100) - 30 <= Me.Cri_P;
        // The per-hit multiplier is the player's HP fraction capped at 0.3: 50 of 200 HP gives
        // 0.25, while any fraction above 0.3 gives 0.3. The float cast makes this a fractional
        // division.
        float NewAtk = InterimStr * Mathf.Min(0.3f,(float)Your_Hp / You.MaxHP);
        Go.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        // Three light hits without crits come first, then a fourth at three times the amount that
        // may crit.
        You.Damage(null,NewAtk,false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.15f);
        You.Damage(null,NewAtk,false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.25f);
        You.Damage(null,NewAtk,false);
        MusicControl.SEPlay("Demona/Chain");
        yield return new WaitForSeconds(0.65f);
        You.Damage(null,NewAtk * 3f,Cri);
        MusicControl.SEPlay("Demona/Chain");
        MusicControl.SEPlay("Demona/D_HA");
        yield return new WaitForSeconds(1.7f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>靈魂枷鎖</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.9f);
    }

    IEnumerator Skill_Virus() {
        Me.Anim.Play("Skill1", 0, 0f);
        int Your_Hp = You.HP;
        // Poison length comes from the active hero's Atk and is computed before the skill plays:
        // Atk 42 gives 5 + ceil(4.2) = 10 turns.
        int PoisonT = 5 + Mathf.CeilToInt(BattelControl.m_Player.isFight_Hero.Atk * 0.1f);
        BattelControl.Map_B(true);
        m_Virus.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        m_Virus.gameObject.SetActive(true);
        MusicControl.SEPlay("Demona/V_M");
        MusicControl.SEPlay("Demona/V_M2");
        yield return new WaitForSeconds(0.2f);
        MusicControl.SEPlay("Demona/D_HA2");
        float NewAtk = InterimStr * 0.6f;
        for(int x=0;x<4;x++) {
            bool Cri = Random.Range(0, 100) <= Me.Cri_P;
            You.Damage(null,NewAtk,Cri);
            yield return new WaitForSeconds(0.3f);
        }
        // After four 0.6 hits, a fifth full-strength hit with the 中毒 label lands before the Poison
        // count is written and BuffRe is called.
        You.Damage("中毒",InterimStr,false);
        MusicControl.SEPlay("Poison_A");
        You.Poison = PoisonT;
        You.BuffRe();
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑噬菌</color>，造成<color=#FF0000FF>中毒</color>" + PoisonT 
            + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false);
        Me.Over_T();
        Over_Trun(0.8f);
    }

    IEnumerator Skill_Night() {
        BattelControl.Map_B(true);
        m_Night.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        m_Night.gameObject.SetActive(true);
        // The player object is pushed to z -7 for the effect and returned to z 0 at the end of the
        // block below.
        BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2f, -7f);
        yield return new WaitForSeconds(0.5f);
        BattelControl.GameControl.CameraShake.Play("CameraShake", 0, 0f);
        MusicControl.SEPlay("wolf_Eyes");
        MusicControl.SEPlay("Demona/D_HA2");
        You.Damage("沉默",InterimStr,false);
        // The swap, statuses and turn hand-off run only while the player's HP is above 0.
        if (You.HP > 0) {
            int NextPlayer = 99;
            // Heroes numbered up to 3 are forced out: 1 and 2 pass their own number to
            // ForceChange_Pos and 3 passes 0; any other value up to 3 keeps 99. Higher numbers
            // take the else branch and keep their place.
            if (BattelControl.m_Player.isFight_Hero.Number_Player <= 3) {
                switch(BattelControl.m_Player.isFight_Hero.Number_Player) {
                    case 1:
                        NextPlayer = 1;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與"+ "<color=#FF0000FF>沉默</color>" +"1回合且亞莉亞被嚇跑了!");
                        break;
                    case 2:
                        NextPlayer = 2;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與"+ "<color=#FF0000FF>沉默</color>" +"1回合且萊諾被嚇跑了!");
                        break;
                    case 3:
                        NextPlayer = 0;
                        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與"+ "<color=#FF0000FF>沉默</color>" +"1回合且夏佐被嚇跑了!");
                        break;
                }
                BattelControl.m_Player.ForceChange_Pos(NextPlayer);
                // Read after ForceChange_Pos so the speed-bar sprite and the name label use the
                // newly active hero: number 2 loads Image/Speed/Player2_Speed.
                Sprite SP = Resources.Load<Sprite>("Image/Speed/Player"+BattelControl.m_Player.isFight_Hero.Number_Player+"_Speed");
                BattelControl.SpeedBar_Player.GetComponent<UnityEngine.UI.Image>().sprite = SP;
                BattelControl.PlayerName.text = BattelControl.m_Player.isFight_Hero.Name_Player;
                // Both branches set Freeze and one turn of Silence, then call BuffRe.
                You.Freeze = true;
                You.Silence = 1;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            else {
                BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>黑夜恐懼</color>，造成<color=#FF0000FF>緩速</color>與"+ "<color=#FF0000FF>沉默</color>" +"1回合，但嚇不跑BOSS角色!");
                You.Freeze = true;
                You.Silence = 1;
                You.BuffRe();
                yield return new WaitForSeconds(2.5f);
            }
            BattelControl.m_Player.transform.localPosition = new Vector3(-2.5f, 2f, 0f);
            BattelControl.Map_B(false);
            Me.Over_T();
            Over_Trun(1.2f);
        }
    }

    /// <summary>
    /// Next Speed is ceil(Agi * factor), so Agi 40 with 1.2 gives 48; the monster's turn counter
    /// and Full_Goal are reset and any monster stun is cleared.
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
