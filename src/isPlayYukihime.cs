/*
 * Runs four battle actions for the player carrying this component, in the same isReset, N_Atk,
 * coroutine, then Over_T and Over_Trun order as the other class scripts. The actions affect each
 * other through monster state. The normal attack and W_Flare set You.Freeze, and W_Violent hits
 * for 2.1 instead of 1.3 times strength while Freeze is set. W_Slam also pushes back the monster's
 * turn gauge by the monster's own speed and moves its speed-bar marker.
 */
using UnityEngine;

public class isPlayYukihime : MonoBehaviour
{
    private isPlayer_All Player;
    private Player Me;
    private Monster You;

    private GameControl GameControl;
    private _07_BattelControl BattelControl;
    private _04_MusicControl MusicControl;

    //各動畫
    public GameObject Go;
    public GameObject SnowBeast1;
    public GameObject SnowBeast2;
    public GameObject Heart;
    public GameObject m_Water;

    private float InterimStr;
    private int Job_Attack;
    public float isPercentage;
    public void isReset()
    {
        //開場需要抓取的參數 ---- 根據這隻腳本放在誰的身上而定
        Me = gameObject.GetComponent<Player>();
        this.Player = Me.Player_All;
        this.GameControl = Me.Player_All.GameControl;
        this.BattelControl = Me.Player_All.BattelControl;
        this.You = BattelControl.m_Monster;                             //抓怪物的腳本

        MusicControl = GameControl.MusicControl;

        // Luk weighs most here. Example: Atk 10, Luk 5 and Agi 8 give 16 + 9.5 + 12 = 37.5, which
        // rounds up to 38.
        Job_Attack = Mathf.CeilToInt((Me.Atk * 1.6f) + (Me.Luk * 1.9f) + (Me.Agi * 1.5f));
    }

    public void N_Atk(int x, float Percentage)
    {
        InterimStr = Job_Attack * UnityEngine.Random.Range(0.9f, 1.2f);
        isPercentage = Percentage;
        switch (x)
        {
            case 0:
                print("舞雪姬 - 普通攻擊!!");
                StartCoroutine(W_Atk());
                break;
            case 1:
                print("舞雪姬 - 雪獸後援會!!");
                StartCoroutine(W_Violent());
                break;
            case 2:
                print("舞雪姬 - 小心地滑!!");
                StartCoroutine(W_Slam());
                break;
            case 3:
                print("舞雪姬 - 雪女魅惑!!");
                StartCoroutine(W_Flare());
                break;
        }
    }

    System.Collections.IEnumerator W_Atk()
    {
        Me.Anim.Play("Skill2", 0, 0);
        int Your_Hp = You.HP;
        bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊
        int Ordinary_Passive = 0; //投射被動
        // Same talent roll as a percent chance. Here it slows the target, and only a non-MVP one.
        // The slow branch closes the turn at 1.0 and the plain branch at 1.4. Neither branch
        // scales damage by isPercentage.
        int Ordinary_Launch = UnityEngine.Random.Range(1, 101); //投射被動
        if (PlayerPrefs.GetInt("Talent2_Lv") == 10) //普通吸血
        {
            Ordinary_Passive = 75;
        }
        else
        {
            Ordinary_Passive = PlayerPrefs.GetInt("Talent2_Lv") * 7;
        }
        yield return new WaitForSeconds(0.35f);
        MusicControl.SEPlay("Yukihime/YH_HA");
        MusicControl.SEPlay("Yukihime/MMHIT");
        if (Ordinary_Launch <= Ordinary_Passive && !You.isMVP)
        {
            You.Damage("緩速", InterimStr, C);
            You.Freeze = true;
            You.BuffRe(); //重整狀態
            BattelControl.m_BattelNote.SaveDiary("舞雪姬對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>緩速</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

            yield return new WaitForSeconds(2f); //播放後動作延遲

            Player.Over_T(); //計算中毒日
            Over_Trun(1.0f); //回合結束函數
        }
        else
        {
            You.Damage(null, InterimStr, C);
            BattelControl.m_BattelNote.SaveDiary("舞雪姬對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

            yield return new WaitForSeconds(2f); //播放後動作延遲

            Player.Over_T(); //計算中毒日
            Over_Trun(1.4f); //回合結束函數
        }
    }

    System.Collections.IEnumerator W_Violent()
    {
        // Needs at least one Prop_12 stored in PlayerPrefs, unless nowmap is 2, where no Prop_12
        // is spent. Without either, the effects and damage are skipped, but the turn still closes
        // at 0.9.
        if (PlayerPrefs.GetInt("Prop_12") > 0 || GameControl.MapControl.nowmap == 2)
        {
            if (GameControl.MapControl.nowmap != 2)
            {
                PlayerPrefs.SetInt("Prop_12", PlayerPrefs.GetInt("Prop_12") - 1);
            }
            // Five hits of InterimStr × 1.3, or × 2.1 if the monster was already slowed when the
            // cast began.
            float NewAtk = 1.3f;
            if (You.Freeze)
            {
                NewAtk = 2.1f;
            }
            Me.Anim.Play("Atk", 0, 0);
            int Your_Hp = You.HP; //血量紀錄

            //注入新效果
            BattelControl.Map_B(true); //開啟黑幕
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

            for (int x = 0; x < 5; ++x) //進入迴圈
            {
                bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊
                You.Damage(null, InterimStr * NewAtk, C);
                MusicControl.SEPlay("Yukihime/MMHIT");
                yield return new WaitForSeconds(0.3f);
            }

            yield return new WaitForSeconds(2f); //結束動作緩衝
            BattelControl.m_BattelNote.SaveDiary("舞雪姬對敵人施展<color=#314FDFFF>雪獸後援會</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
            BattelControl.Map_B(false); //關閉黑幕
        }
        Player.Over_T(); //計算中毒日
        Over_Trun(0.9f); //回合結束函數
        // On both paths the effect objects are hidden one second after the turn closes.
        yield return new WaitForSeconds(1f);
        Go.gameObject.SetActive(false);
        SnowBeast1.gameObject.SetActive(false);
        SnowBeast2.gameObject.SetActive(false);
    }

    System.Collections.IEnumerator W_Slam()
    {
        Me.Anim.Play("Skill",0,0);

        int Your_Hp = You.HP; //血量紀錄

        //注入新效果
        BattelControl.Map_B(true); //開啟黑幕
        Go.gameObject.SetActive(false);
        m_Water.gameObject.SetActive(false);

        int YouSpeed = BattelControl.m_Monster.Speed;
        // Damage scales with the monster's own speed and is capped at 5 times strength. Example:
        // Speed 60 gives 3, while Speed 150 would give 7.5 and is held at 5.
        float SpeedAtk = Mathf.Min(YouSpeed / 20f, 5f);

        yield return new WaitForSeconds(0.3f);

        m_Water.gameObject.SetActive(true);

        MusicControl.SEPlay("Yukihime/Yuki_Water");

        yield return new WaitForSeconds(0.7f);

        // Pushes the monster's gauge back by its own speed without going below zero. The speed-bar
        // marker is then tweened to an x computed from the reduced Monster_Turn, offset from -140.
        BattelControl.Monster_Turn = Mathf.Max(0, BattelControl.Monster_Turn - YouSpeed); //重製回合數
        float M_x = -140 + (BattelControl.Monster_Turn / 750 * 280);
        LeanTween.moveLocalX(BattelControl.SpeedBar_Monster, M_x, 0.7f);
        // Moves the monster sprite to local x 3 while the hits land, and back to 2.5 afterwards.
        LeanTween.moveLocalX(BattelControl.m_Monster.gameObject, 3, 0.6f);

        for (int x = 0; x < 3; ++x) //進入迴圈
        {
            bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊
            You.Damage(null, InterimStr * SpeedAtk, C);
            yield return new WaitForSeconds(0.25f);
        }
        LeanTween.moveLocalX(BattelControl.m_Monster.gameObject, 2.5f, 0.5f);

        yield return new WaitForSeconds(1.2f); //技能最後結尾的動作
        BattelControl.m_BattelNote.SaveDiary("舞雪姬對敵人施展<color=#314FDFFF>小心地滑</color>，造成<color=#FF0000FF>擊退</color>與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false); //關閉黑幕

        Player.Over_T(); //計算中毒日
        Over_Trun(0.8f); //回合結束函數
    }

    System.Collections.IEnumerator W_Flare()
    {

        Me.Anim.Play("Skill3", 0, 0);

        int Your_Hp = You.HP; //血量紀錄

        BattelControl.Map_B(true); //開啟黑幕
        Heart.gameObject.SetActive(false);

        bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊

        yield return new WaitForSeconds(0.4f);

        Heart.gameObject.SetActive(true);
        MusicControl.SEPlay("Yukihime/123");

        yield return new WaitForSeconds(0.83f); //動畫播扣時間等待

        // Deals double strength. The state resets below must come before BuffRe, so that the
        // refreshed status shows them.
        You.Damage("清除", InterimStr * 2f, C);
        You.Fight = false; //怪物修仙
        You.Dragon_Fire = 0; //清除怪物的龍炎
        You.Afterimage = 0; //清除怪物的加速機率
        You.GodShield = 0;  //清除神的護盾
        You.Freeze = true; //加上緩速
        You.BuffRe(); //重整狀態
        MusicControl.SEPlay("Yukihime/Cin");
        MusicControl.SEPlay("Archer/ef_entry");

        yield return new WaitForSeconds(1f); //結束動作緩衝
        BattelControl.m_BattelNote.SaveDiary("舞雪姬對敵人施展<color=#314FDFFF>雪女魅惑</color>，清除敵人的所有增益狀態並造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        BattelControl.Map_B(false); //關閉黑幕
        Player.Over_T(); //計算中毒日
        Over_Trun(1.3f); //回合結束函數
    }

    /// <summary>
    /// Same turn close as the other classes, except the base speed comes from isPlayerSpeed class
    /// 5.
    /// </summary>
    public void Over_Trun(float x)
    {
        BattelControl.Speed_Effectiveness.text = Mathf.CeilToInt(x * 100) + "%";
        Me.Speed = Mathf.CeilToInt(Me.Value_Computer.isPlayerSpeed(5, Me.Agi) * x);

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
