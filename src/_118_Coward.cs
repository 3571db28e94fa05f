/*
 * Monster with a single move: Atk fixes a strength for the turn and starts a three-hit attack. The
 * attack logs the HP lost and ends the turn through Me.Over_T and Over_Trun. isReset must run
 * first to cache the Monster and the controllers.
 */
using UnityEngine;
using System.Collections;

public class _118_Coward : MonoBehaviour
{
    private Monster Me;
    private _07_BattelControl BattelControl;
    private isPlayer_All You;
    private _04_MusicControl MusicControl;
    public GameObject Soul_Atk;

    float InterimStr;

    public void isReset() {
        Me = gameObject.GetComponent<Monster>();
        BattelControl = Me.BattelControl;
        MusicControl = Me.GameControl.MusicControl;
    }

    public void Atk() {
        You = BattelControl.m_Player;
        // Per-hit damage is the larger of 3 percent of the player's current HP and Str, fixed once
        // here: 1000 HP with Str 20 gives 30 for all three hits, even as HP drops between them.
        InterimStr = Mathf.Max(You.HP * 0.03f, Me.Str);
        
        StartCoroutine(Normal_Atk());
    }

    IEnumerator Normal_Atk() {
        Soul_Atk.gameObject.SetActive(false);
        Soul_Atk.gameObject.SetActive(true);
        MusicControl.SEPlay("Soul/Soulstrike_3");
        int Your_Hp = You.HP;
        yield return new WaitForSeconds(0.51f);
        for(int x=0;x<3;x++) {
            You.Damage(null,InterimStr,UnityEngine.Random.Range(0, 100) <= Me.Cri_P);
            yield return new WaitForSeconds(0.12f);
        }
        
        yield return new WaitForSeconds(1.5f);
        BattelControl.m_BattelNote.SaveDiary(Me.Name_Monster + "對你施展<color=#A43BF2FF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        Me.Over_T();
        Over_Trun(1);
    }

    /// <summary>
    /// Next Speed is ceil(Agi * x); the monster's turn counter and Full_Goal are reset and any
    /// monster stun is cleared.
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
