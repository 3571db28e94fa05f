/*
 * Manages the party in battle as a single shared health pool. ReLife adds up the heroes' HP into
 * HP and MaxHP and clears every status. Damage and Over_T apply hits, heals and poison to that
 * pool and end the battle at zero, and BuffRe copies the status fields onto the battle icons. Only
 * isFight_Hero stands at the front: Fight_Pos places heroes instantly, while the change coroutines
 * walk the old and new heroes across. Awake looks up GameControl by name, so that object must
 * already exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class isPlayer_All : MonoBehaviour
{
    /// <summary>
    /// Normal_Pos and Fight_Pos index up to 4, so five entries are needed. ReLife counts only the
    /// first three unless VIP is 999.
    /// </summary>
    public Player[] Player_Hero;
    public Player isFight_Hero;
    /// <summary>
    /// The hero who left the front in the last change. The change coroutines walk it out and reset
    /// its scale.
    /// </summary>
    public Player Old_Player;
    [HideInInspector] public GameControl GameControl;
    [HideInInspector] public _07_BattelControl BattelControl;

    public Button[] Change_Btn = new Button[4];
    /// <summary>
    /// MaxHP is a float so that HP / MaxHP divides as floats when filling the bar.
    /// </summary>
    [HideInInspector] public float MaxHP;
    [HideInInspector] public int HP;
    [HideInInspector] public bool LowDef;
    /// <summary>
    /// Silence, Poison, Afterimage, Dragon_Fire and GodShield are turn counters. Their icons show
    /// only while the value is positive, so zero or negative values both hide them.
    /// </summary>
    [HideInInspector] public int Silence;
    [HideInInspector] public int Poison;
    [HideInInspector] public bool Freeze;
    [HideInInspector] public bool Fight;
    [HideInInspector] public int Afterimage;
    [HideInInspector] public int Dragon_Fire;
    [HideInInspector] public int GodShield;
    /// <summary>
    /// Poison loss per turn is 1% of MaxHP rounded up, so a party with 250 MaxHP loses 3.
    /// </summary>
    [HideInInspector] public int Poison_Damege;

    [Header("【戰鬥中換人】")]
    public isSkill_Character Skill_Character;

    [Header("【可以出發戰鬥】")]
    public bool CanBattel;

    [Header("【神聖守護】")]
    public GameObject m_HolyDef;

    void Awake()
    {
        CanBattel = false;
        GameControl = GameObject.Find("GameControl").GetComponent<GameControl>();
        BattelControl = GameControl.BT;
        this.gameObject.transform.localPosition = new Vector3(-10f, 2f, 0);
        // Normal_Pos keeps CanBattel false until the walk-in finishes.
        Normal_Pos();
    }
    public void ReLife()
    {
        Skill_Character.gameObject.SetActive(false);
        // The front hero always resets to index 0, whoever fought last.
        isFight_Hero = Player_Hero[0];
        HP = 0;
        // With VIP set to 999, every hero in Player_Hero adds to the pool. Otherwise only indices
        // 0–2 are revived and counted.
        if (PlayerPrefs.GetInt("VIP") == 999)
        {
            for (int i = 0; i < Player_Hero.Length; i++)
            {
                Player_Hero[i].ReLife();
                HP += Player_Hero[i].HP;
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                Player_Hero[i].ReLife();
                HP += Player_Hero[i].HP;
            }
        }

        GameControl.BT.P_HPText.text = "" + HP;
        GameControl.BT.P_HPBar.fillAmount = 1f;
        // MaxHP comes from the freshly summed HP, so the bar starts full.
        MaxHP = HP;

        LowDef = Freeze = Fight = false;
        Silence = Poison = Afterimage = Dragon_Fire = GodShield = 0;
        // Computed after MaxHP so that it matches this party's total.
        Poison_Damege = Mathf.CeilToInt(MaxHP * 0.01f);

        BuffRe();
    }
    /// <summary>
    /// Icon slots 0–7 map in order to LowDef, Silence, Poison, Fight, Afterimage, Freeze,
    /// Dragon_Fire and GodShield. Text slots 0–4 hold the counts for Silence, Poison, Afterimage,
    /// Dragon_Fire and GodShield.
    /// </summary>
    public void BuffRe()
    {
        //減防、啞巴、中毒、氣勢、殘影、凍結、魔龍之炎
        BattelControl.P_Buff_Img[0].gameObject.SetActive(LowDef);

        BattelControl.P_Buff_Img[1].gameObject.SetActive(Silence > 0);
        BattelControl.P_Buff_Txt[0].text = "" + Silence;

        BattelControl.P_Buff_Img[2].gameObject.SetActive(Poison > 0);
        BattelControl.P_Buff_Txt[1].text = "" + Poison;

        BattelControl.P_Buff_Img[3].gameObject.SetActive(Fight);

        BattelControl.P_Buff_Img[4].gameObject.SetActive(Afterimage > 0);
        BattelControl.P_Buff_Txt[2].text = "" + Afterimage;

        BattelControl.P_Buff_Img[5].gameObject.SetActive(Freeze);

        BattelControl.P_Buff_Img[6].gameObject.SetActive(Dragon_Fire > 0);
        BattelControl.P_Buff_Txt[3].text = "" + Dragon_Fire;

        BattelControl.P_Buff_Img[7].gameObject.SetActive(GodShield > 0);
        BattelControl.P_Buff_Txt[4].text = "" + GodShield;
    }
    /// <summary>
    /// A negative D heals by its size, capped at MaxHP. A positive D is a hit, run through the
    /// guard roll and defence. The call does nothing once HP is 0 or the battle is over. F is only
    /// passed on to the damage-number pool.
    /// </summary>
    public void Damage(string F, float D, bool Crit)
    {
        if (HP > 0 && !BattelControl.GameOver)
        {
            if (D < 0f)
            {
                // For example, D = -12.4 heals 12.
                int a = Mathf.RoundToInt(D * (-1f));
                GameControl.HP_Pool.Cure(this.gameObject.transform.position, a);
                HP += a;
                if (HP > MaxHP)
                {
                    HP = Mathf.RoundToInt(MaxHP);
                }
            }
            else
            {
                GameControl.CameraShake.Play("CameraShake", 0, 0);
                isFight_Hero.Anim.Play("Injured", 0, 0);

                //神聖守護依天賦等級有機率抵銷傷害，只受1點傷害(滿級15%)
                int a = 0;
                // The guard chance is the Talent5 level as a percent, except level 10 gives 15:
                // level 4 means 4%, level 10 means 15%.
                if (PlayerPrefs.GetInt("Talent5_Lv") == 10)
                {
                    a = 15;
                }
                else
                {
                    a = PlayerPrefs.GetInt("Talent5_Lv");
                }
                // Random.Range with int bounds returns 0–99, so "< a" succeeds in exactly a out of
                // 100 rolls.
                bool get = Random.Range(0, 100) < a;

                if (get)
                {
                    // A guarded hit costs exactly 1 HP, whatever D or Crit is.
                    int b = 1;
                    GameControl.HP_Pool.ReUse(F, this.gameObject.transform.position, -b);
                    HP -= b;

                    GameControl.MusicControl.SEPlay("HolyDef");
                    // Turning the effect off and on re-enables it even if it is still active from
                    // an earlier guard.
                    m_HolyDef.gameObject.SetActive(false);
                    m_HolyDef.gameObject.SetActive(true);
                }
                else
                {
                    if (Crit)
                    {
                        // A critical hit multiplies D by 1.5 before defence and uses the pool's
                        // Cri display.
                        int a1 = Def_m(D * 1.5f);
                        GameControl.HP_Pool.Cri(F, this.gameObject.transform.position, -a1);
                        HP -= a1;
                    }
                    else
                    {
                        int a1 = Def_m(D);
                        GameControl.HP_Pool.ReUse(F, this.gameObject.transform.position, -a1);
                        HP -= a1;
                    }
                    isFight_Hero.DamegeSE.gameObject.SetActive(false);
                    isFight_Hero.DamegeSE.gameObject.SetActive(true);
                }
            }
            // HP is clamped at 0 before the bar and text update. Reaching 0 plays Die and calls
            // Battel_End(true).
            HP = Mathf.Max(HP, 0);
            BattelControl.P_HPBar.fillAmount = HP / MaxHP;
            BattelControl.P_HPText.text = "" + HP;
            if (HP <= 0)
            {
                isFight_Hero.Anim.Play("Die", 0, 0);
                BattelControl.Battel_End(true);
            }
        }
    }
    /// <summary>
    /// Returns the damage after defence as ceil(S × f × (1 − DEF)). LowDef uses Defensive_Half for
    /// one hit and then clears itself. While GodShield is active, f is 0.45–0.6 instead of 0.9–1.2.
    /// For example, S = 100, DEF = 0.2 and f = 1.0 gives 80.
    /// </summary>
    int Def_m(float S)
    {
        //將英雄所有數值整合，受傷整合防禦力與造成傷害
        float DEF = 0;
        if (LowDef)
        {
            DEF = isFight_Hero.Defensive_Half;
            LowDef = false;
            BuffRe();
        }
        else
        {
            DEF = isFight_Hero.Defensive;
        }
        if (GodShield > 0) //加防禦力
        {
            float f = Random.Range(0.45f, 0.6f);
            return Mathf.CeilToInt(S * f * (1f - DEF));
        }
        else
        {
            float f = Random.Range(0.9f, 1.2f);
            return Mathf.CeilToInt(S * f * (1f - DEF));
        }
    }
    /// <summary>
    /// At the end of a turn, poison spends one charge to deal Poison_Damege. Then Silence,
    /// Dragon_Fire and GodShield each go down by one, the icons refresh, and the front hero snaps
    /// back to B_pos.
    /// </summary>
    public void Over_T()
    {
        //回合結束
        if (Poison >= 1 && !BattelControl.GameOver)
        {
            GameControl.MusicControl.SEPlay("Poisoned");
            Poison--;
            GameControl.HP_Pool.Poison(this.gameObject.transform.position, -Poison_Damege);
            HP -= Poison_Damege;
            isFight_Hero.Anim.Play("Injured", 0, 0);

            HP = Mathf.Max(HP, 0);
            BattelControl.P_HPBar.fillAmount = HP / MaxHP;
            BattelControl.P_HPText.text = "" + HP;
            if (HP <= 0)
            {
                isFight_Hero.Anim.Play("Die", 0, 0);
                BattelControl.Battel_End(true);
            }
        }
        Silence--;
        Dragon_Fire--;
        GodShield--;
        BuffRe();
        //回位置
        isFight_Hero.gameObject.transform.position = isFight_Hero.B_pos;
    }
    public void Normal_Pos()
    {
        //陣行位置還原
        StartCoroutine(m_Normal_Pos());
    }
    /// <summary>
    /// CanBattel stays false for about 1.93 s of waits (0.6 + 1.23 + 0.1) and turns true only after
    /// every hero has switched to Wait.
    /// </summary>
    IEnumerator m_Normal_Pos()
    {
        CanBattel = false;

        yield return new WaitForSeconds(0.6f);

        this.gameObject.transform.localPosition = new Vector3(-10f, 2f, 0);

        for (int i = 0; i < Player_Hero.Length; i++)
        {
            Player_Hero[i].Anim.Play("Walk", 0, 0);
        }

        // Fixed formation offsets. Heroes 3 and 4 sit raised, on a z = 3 row.
        Player_Hero[0].transform.localPosition = new Vector3(0, 0, 0);
        Player_Hero[1].transform.localPosition = new Vector3(2.5f, 0f, 0f);
        Player_Hero[2].transform.localPosition = new Vector3(5f, 0f, 0f);
        Player_Hero[3].transform.localPosition = new Vector3(1.23f, 0.8f, 3f);
        Player_Hero[4].transform.localPosition = new Vector3(3.74f, 1f, 3f);

        // The party slides from x = -10 to -2.5 over 1.2 s. The 1.23 s wait lets the tween finish
        // before the heroes idle.
        LeanTween.moveLocalX(this.gameObject, -2.5f, 1.2f);

        yield return new WaitForSeconds(1.23f);

        for (int i = 0; i < Player_Hero.Length; i++)
        {
            Player_Hero[i].Anim.Play("Wait", 0, 0);
        }

        yield return new WaitForSeconds(0.1f);

        CanBattel = true;
    }
    public void Fight_Pos(int P)
    {
        isFight_Hero = Player_Hero[P];
        // Covers indices 0–4 by reference: the chosen hero goes to the local origin and the rest
        // wait off to the side at x = -6.
        for (int i = 0; i < 5; i++)
        {
            if (isFight_Hero == Player_Hero[i])
            {
                isFight_Hero.transform.localPosition = Vector3.zero;
            }
            else
            {
                Player_Hero[i].transform.localPosition = new Vector3(-6f, 0f, 0f);
            }
        }
    }
    public void Change_Pos(int x)
    {
        StartCoroutine(m_Change_Pos(x));
    }
    /// <summary>
    /// Shows the cut-in for 1.3 s and then swaps heroes. Talent7 adds level × 0.07, but level 10
    /// gives 0.75; level 5 adds 0.35. The total, on top of 1.3, is passed to the incoming hero's
    /// Over_Trun.
    /// </summary>
    IEnumerator m_Change_Pos(int x)
    {
        //我方交替位置
        Old_Player = isFight_Hero;
        isFight_Hero = Player_Hero[x];
        //換角畫面
        Skill_Character.Ch_img_Change(isFight_Hero.Number_Player);
        Skill_Character.gameObject.SetActive(true);
        GameControl.MusicControl.SEPlay("Back");
        yield return new WaitForSeconds(1.3f);

        //換角畫面關閉
        Skill_Character.gameObject.SetActive(false);

        isFight_Hero.Anim.Play("Walk", 0, 0);
        Old_Player.Anim.Play("Walk", 0, 0);
        float SpeedUp = 0;
        if (PlayerPrefs.GetInt("Talent7_Lv") == 10)
        {
            SpeedUp = 0.75f;
        }
        else
        {
            SpeedUp = PlayerPrefs.GetInt("Talent7_Lv") * 0.07f;
        }
        // Number_Player 1–5 picks which component to call. Any other value skips the call.
        switch (isFight_Hero.Number_Player)
        {
            case 1:
                isFight_Hero.GetComponent<isMagician>().Over_Trun(1.3f + SpeedUp);
                break;
            case 2:
                isFight_Hero.GetComponent<isWarrior>().Over_Trun(1.3f + SpeedUp);
                break;
            case 3:
                isFight_Hero.GetComponent<isArcher>().Over_Trun(1.3f + SpeedUp);
                break;
            case 4:
                isFight_Hero.GetComponent<isPlayQueen>().Over_Trun(1.3f + SpeedUp);
                break;
            case 5:
                isFight_Hero.GetComponent<isPlayYukihime>().Over_Trun(1.3f + SpeedUp);
                break;
        }

        // Heroes numbered above 3 take the opposite x-scale sign from heroes 1–3 at every step.
        // The leaving hero is flipped while it walks to -6, then flipped back after the wait.
        if (Old_Player.Number_Player > 3)
        {
            Old_Player.transform.localScale =  new Vector3(1f, 1f, 1f);
        }
        else
        {
            Old_Player.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        LeanTween.moveLocalX(Old_Player.gameObject, -6f, 0.7f);
        if (isFight_Hero.Number_Player > 3)
        {
            isFight_Hero.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            isFight_Hero.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // The incoming hero keeps the scale set just above after it arrives.
        LeanTween.moveLocalX(isFight_Hero.gameObject, 0f, 0.7f);
        yield return new WaitForSeconds(0.8f);
        isFight_Hero.Anim.Play("Wait", 0, 0);
        Old_Player.Anim.Play("Wait", 0, 0);
        if (Old_Player.Number_Player > 3)
        {
            Old_Player.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            Old_Player.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }


    public void ForceChange_Pos(int x)
    {
        StartCoroutine(m_ForceChange_Pos(x));
    }
    /// <summary>
    /// Same swap without the cut-in or the Talent7 adjustment, with the same scale signs.
    /// </summary>
    IEnumerator m_ForceChange_Pos(int x)
    {
        //魔龍之淨燄強制改變我方換人位置
        Old_Player = isFight_Hero;
        isFight_Hero = Player_Hero[x];

        // No Over_Trun call is made here, so the incoming hero's turn state is left as it was.
        yield return new WaitForSeconds(1.2f);
        
        isFight_Hero.Anim.Play("Walk", 0, 0);
        Old_Player.Anim.Play("Walk", 0, 0);

        Old_Player.transform.localScale = new Vector3(Old_Player.Number_Player > 3 ? 1f : -1f, 1f, 1f);
        LeanTween.moveLocalX(Old_Player.gameObject, -6f, 0.7f);
        isFight_Hero.transform.localScale = new Vector3(isFight_Hero.Number_Player > 3 ? -1f : 1f, 1f, 1f);
        LeanTween.moveLocalX(isFight_Hero.gameObject, 0f, 0.7f);
        yield return new WaitForSeconds(0.8f);
        isFight_Hero.Anim.Play("Wait", 0, 0);
        Old_Player.Anim.Play("Wait", 0, 0);
        Old_Player.transform.localScale = new Vector3(Old_Player.Number_Player > 3 ? -1f : 1f, 1f, 1f);

    }

    public void Boss_Debut(int x)
    {
        StartCoroutine(m_Boss_Debut(x));
    }
    /// <summary>
    /// Uses the same Skill_Character panel as the hero-change cut-in and hides it after 1.3 s.
    /// </summary>
    IEnumerator m_Boss_Debut(int x)
    {
        Skill_Character.BOSS_img_Change(x);
        Skill_Character.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.3f);
        Skill_Character.gameObject.SetActive(false);
    }
}
