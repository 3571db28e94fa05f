/*
 * Runs four battle actions for the player carrying this component, each as a timed coroutine
 * against the monster held by the battle controller. isReset must run first: it caches the Player,
 * its isPlayer_All owner, the game, battle and music controllers and the monster, and fixes
 * Job_Attack from Atk, Luk and Agi. N_Atk rolls InterimStr, stores Percentage and starts one
 * coroutine. Each coroutine plays its effects, damages or buffs, logs a line, then calls Over_T
 * and Over_Trun. The float each action passes to Over_Trun scales the player's next speed value.
 */
using UnityEngine;

public class isArcher : MonoBehaviour
{
    private isPlayer_All Player;
    private Player Me;
    private Monster You;                                           //拿取Monster的腳本檔案

    private GameControl GameControl;
    private _07_BattelControl BattelControl;
    private _04_MusicControl MusicControl;

    //技能動畫組
    public GameObject A_Cure;
    public GameObject ArrowSpeed;
    public GameObject PoisonArrow;
    public GameObject ArrowRain;

    /// <summary>
    /// Set by each N_Atk call and read later, when the coroutines deal damage, so they always use
    /// the values from the most recent N_Atk.
    /// </summary>
    private float InterimStr;
    private int Job_Attack;
    public float isPercentage;
    /// <summary>
    /// Every coroutine uses the references cached here. Job_Attack is computed only here, so later
    /// stat changes count only after another isReset. Example: Atk 10, Luk 5 and Agi 8 give 17 + 7
    /// + 12.8 = 36.8, which rounds up to 37.
    /// </summary>
    public void isReset()
    {
        //開場需要抓取的參數 ---- 根據這隻腳本放在誰的身上而定
        Me = gameObject.GetComponent<Player>();
        this.Player = Me.Player_All;
        this.GameControl = Me.Player_All.GameControl;
        this.BattelControl = Me.Player_All.BattelControl;
        this.You = BattelControl.m_Monster;                             //抓怪物的腳本

        MusicControl = GameControl.MusicControl;

        Job_Attack = Mathf.CeilToInt((Me.Atk * 1.7f) + (Me.Luk * 1.4f) + (Me.Agi * 1.6f));
    }

    public void N_Atk(int x , float Percentage)
    {
        // Sets the first coin voice source to half the stored Music_Value preference.
        GameControl.MusicControl.voiceCoin[0].volume = PlayerPrefs.GetFloat("Music_Value") * 0.5f;
        // Float Random.Range includes both ends, so a Job_Attack of 37 gives an InterimStr from
        // 33.3 to 44.4.
        InterimStr = Job_Attack * UnityEngine.Random.Range(0.9f, 1.2f);
        isPercentage = Percentage;

        // An x outside 0–3 starts no coroutine, so Over_Trun is not reached and the turn stays
        // open.
        switch (x)
        {
            case 0:
                print("弓箭手 - 普通攻擊!!");
                Me.Anim.Play("Atk",0,0);
                StartCoroutine(W_Atk());
                break;
            case 1:
                print("弓箭手 - 野性奔馳!!");
                Me.Anim.Play("Skill", 0, 0);
                StartCoroutine(A_Speed());
                break;
            case 2:
                print("弓箭手 - 劇毒箭!!");
                Me.Anim.Play("Atk", 0, 0);
                StartCoroutine(A_PoisonArrow(Mathf.CeilToInt(Percentage * 50)));
                break;
            case 3:
                print("弓箭手 - 銳利箭雨!!");
                Me.Anim.Play("Skill2", 0, 0);
                StartCoroutine(W_Flare());
                break;
        }
    }

    System.Collections.IEnumerator W_Atk()
    {
    int Your_Hp = You.HP;
    // Integer Random.Range draws 0–99, so a Cri_P of 20 crits on 21 of the 100 values.
    bool Cri = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊
    int Ordinary_Passive = 0; //投射被動
    // The 1–100 roll is checked against Ordinary_Passive as a percent chance. Talent2_Lv 3 gives
    // 21, so rolls up to 21 trigger the drain. Level 10 sets 75 instead of 70.
    int Ordinary_Launch = UnityEngine.Random.Range(1, 101); //投射被動
    if (PlayerPrefs.GetInt("Talent2_Lv") == 10) //普通吸血
    {
        Ordinary_Passive = 75;
    }
    else
    {
        Ordinary_Passive = PlayerPrefs.GetInt("Talent2_Lv") * 7;
    }
    
    A_Cure.gameObject.SetActive(false); //技能1額外顯示

    yield return new WaitForSeconds(0.85f);

    // A triggered drain closes the turn at 1.0. A plain shot closes it at 1.4.
    if (Ordinary_Launch <= Ordinary_Passive)
    {
        MusicControl.SEPlay("_archer_attack");
        You.Damage("獵食", isPercentage * InterimStr, Cri);
        A_Cure.gameObject.SetActive(true);
        // Heals half the HP the monster actually lost, read back from You.HP rather than from the
        // requested damage. Example: HP 500 falling to 440 is 60 dealt and a Cure of 30, which is
        // passed negated to Damage to restore HP.
        int Cure = Mathf.CeilToInt((Your_Hp - You.HP) * 0.5f);
        yield return new WaitForSeconds(0.5f);
        Player.Damage(null, -Cure, false);
        MusicControl.SEPlay("Cure");
        BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害並恢復<color=#FF0000FF>" + Cure + "</color>生命!");

        yield return new WaitForSeconds(1f); //結束動作緩衝

        Player.Over_T(); //計算中毒日
        Over_Trun(1.0f); //回合結束函數
    }
    else
    {
        MusicControl.SEPlay("_archer_attack");
        You.Damage(null, isPercentage * InterimStr, Cri);
        BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        yield return new WaitForSeconds(1f); //結束動作緩衝

        Player.Over_T(); //計算中毒日
        Over_Trun(1.4f); //回合結束函數
    }
    }

    System.Collections.IEnumerator A_Speed()
    {
    // Luk adds at most 3, so the haste lasts at most 6 turns.
    int L_add = Mathf.Min(Mathf.CeilToInt(Me.Luk / 12), 3);

    BattelControl.Map_B(true); //開啟黑幕

    // Switching the effect object off and then on lets it replay on every cast.
    ArrowSpeed.gameObject.SetActive(false); 
    yield return new WaitForSeconds(0.1f);
    MusicControl.SEPlay("Archer/ef_entry");
    ArrowSpeed.gameObject.SetActive(true);

    yield return new WaitForSeconds(0.8f); //播放後動作延遲

    // Afterimage is assigned, not added, so a recast resets the count instead of stacking.
    Player.Afterimage = 3 + L_add; //增加加速層數3
    Player.BuffRe(); //重整狀態
    yield return new WaitForSeconds(1f); //結束動作緩衝

    BattelControl.m_BattelNote.SaveDiary("夏佐施展<color=#314FDFFF>野性奔馳</color>，獲得<color=#FF0000FF>加速</color>" + (3 + L_add) + "回合!");
    BattelControl.Map_B(false); //關閉黑幕
    Player.Over_T(); //計算中毒日
    Over_Trun(1.3f); //回合結束函數
    }

    System.Collections.IEnumerator A_PoisonArrow(int x)
    {
        float NewAtk = InterimStr * 2.5f * isPercentage;              //ATK攻力 x 2.5
        int Your_Hp = You.HP;                                       //自身血量
        // Atk adds at most 3 to the poison length.
        int L_add = Mathf.Min(Mathf.CeilToInt(Me.Atk / 20), 3);
        bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊

        BattelControl.Map_B(true); //開啟黑幕

        PoisonArrow.gameObject.SetActive(false);
        PoisonArrow.gameObject.SetActive(true);
        MusicControl.SEPlay("Archer/SPIN");

        yield return new WaitForSeconds(0.85f);

        // The crit roll only chooses the poison length, since both branches pass true as the crit
        // flag to Damage. On a crit, non-MVP targets get 4 + 2 × L_add turns (at most 10) and MVPs
        // a flat 4. Otherwise they get 2 + L_add and 2.
        if (C) //暴擊中毒回合+1
        {
            You.Damage("中毒", NewAtk, true);
            if (!You.isMVP)
            {
                You.Poison = 4 + L_add*2;
                BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>中毒</color>" + (4 +L_add * 2) + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
            }
            else
            {
                You.Poison = 4;
                BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>中毒</color>4回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
            }
            You.BuffRe(); //重整狀態
            MusicControl.SEPlay("Poison_A");
        }
        else
        {
            You.Damage("中毒", NewAtk, true);
            if (!You.isMVP)
            {
                You.Poison = 2 + L_add;
                BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>中毒</color>" + (2 + L_add) + "回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
            }
            else
            {
                You.Poison = 2;
                BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>猛毒箭矢</color>，造成<color=#FF0000FF>中毒</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
            }
            You.BuffRe(); //重整狀態
            MusicControl.SEPlay("Poison_A");
        }

        GameControl.CameraShake.Play("CameraShake", 0, 0);

        yield return new WaitForSeconds(1f); //結束動作緩衝

        BattelControl.Map_B(false); //關閉黑幕
        Player.Over_T(); //計算中毒日
        Over_Trun(0.9f); //回合結束函數
    }

    System.Collections.IEnumerator W_Flare()
    {
        int Your_Hp = You.HP;   //血量紀錄
        // Agi sets the hit count and pace. A_Speed ranges up to 3, giving 3 + A_Speed hits spaced
        // 0.3 − 0.05 × A_Speed seconds apart, so A_Speed 3 means 6 hits 0.15 s apart.
        int A_Speed = Mathf.Min( 1 + Mathf.CeilToInt(Me.Agi / 18), 3);
        float A_Speed2 = 0.3f - (A_Speed * 0.05f);
        // The bonus grows as the monster loses health, and the float cast keeps the HP ratio from
        // truncating. At 25% HP it is 0.75 × 0.7 = 0.525, which is added to isPercentage before
        // the 1.3 factor.
        float Add_Rain = (1 - ((float)Your_Hp / You.MaxHP)) * 0.7f;
        float NewAtk = InterimStr * 1.3f * (isPercentage + Add_Rain);

        BattelControl.Map_B(true); //開啟黑幕

        ArrowRain.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        ArrowRain.gameObject.SetActive(true);

        for (int x = 0; x < 3 + A_Speed; ++x) //進入迴圈
        {
            bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊
            You.Damage(null, NewAtk, C);
            MusicControl.SEPlay("Archer/Skill3_2");
            GameControl.CameraShake.Play("CameraShake", 0, 0);
            yield return new WaitForSeconds(A_Speed2);
        }

        yield return new WaitForSeconds(1f); //結束動作緩衝
        BattelControl.m_BattelNote.SaveDiary("夏佐對敵人施展<color=#314FDFFF>銳利箭雨</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false); //關閉黑幕
        Player.Over_T(); //計算中毒日
        // An Add_Rain above 0.6 means the monster began the volley below about 14.3% of max HP.
        // That case closes the turn at 1.0 instead of 0.9.
        if (Add_Rain > 0.6f)
        {
            Over_Trun(1f);  //回合結束函數
        }
        else
        {
            Over_Trun(0.9f);  //回合結束函數
        }
    }

    /// <summary>
    /// Closes the turn. It shows x as a percentage, sets Me.Speed to the class-3 base from
    /// isPlayerSpeed times x, resets the turn counters and lock, clears a pending stun and hides
    /// Interpretation_Black. Example: x 1.4 shows 140% and multiplies the base speed by 1.4,
    /// rounded up.
    /// </summary>
    public void Over_Trun(float x)
    {
        BattelControl.Speed_Effectiveness.text = Mathf.CeilToInt(x * 100) + "%";
        Me.Speed = Mathf.CeilToInt(Me.Value_Computer.isPlayerSpeed(3, Me.Agi) * x);

        //回合數歸零
        BattelControl.Player_Turn = 0;
        BattelControl.Full_Goal = false;
        BattelControl.Locking.gameObject.SetActive(false);

        //解除暈眩狀態
        if (BattelControl.isPlayer_Stun)
        {
            BattelControl.isPlayer_Stun = false;
            BattelControl.P_Stun.gameObject.SetActive(BattelControl.isPlayer_Stun);
        }
        GameControl.Interpretation_Black.gameObject.SetActive(false);
    }

}
