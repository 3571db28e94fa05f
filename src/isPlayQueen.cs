/*
 * Runs four battle actions for the player carrying this component, in the same order as the other
 * class scripts. isReset caches the controllers, the monster and Job_Attack. N_Atk rolls
 * InterimStr, stores Percentage and starts one coroutine. Each coroutine ends with Over_T and
 * Over_Trun. Two of the attacks scale with BattelControl.Player_Turn, which they read before
 * Over_Trun sets it back to zero, so they gain from the count built up since the previous action.
 */
using UnityEngine;

public class isPlayQueen : MonoBehaviour
{
    private isPlayer_All Player;
    private Player Me;
    private Monster You;

    private GameControl GameControl;
    private _07_BattelControl BattelControl;
    private _04_MusicControl MusicControl;

    //技能動畫組
    public GameObject Skill_Army;       //技能1額外顯示
    public GameObject Skill_Solemn;     //技能2額外顯示
    public GameObject Skill_Cure;       //技能3額外顯示
    public GameObject SkillHappy;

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

        // Only the Luk weight differs from the archer's formula: 1.2 instead of 1.4.
        Job_Attack = Mathf.CeilToInt((Me.Atk * 1.7f) + (Me.Luk * 1.2f) + (Me.Agi * 1.6f));
    }

    public void N_Atk(int x, float Percentage)
    {
        // Set here and read later by whichever coroutine starts, so a second call before that
        // coroutine finishes changes its damage.
        InterimStr = Job_Attack * UnityEngine.Random.Range(0.9f, 1.2f);
        isPercentage = Percentage;

        // An x outside 0–3 starts nothing and leaves the turn open.
        switch (x)
        {
            case 0:
                print("女王蜂 - 普通攻擊!!");
                StartCoroutine(W_Atk());
                break;
            case 1:
                print("女王蜂 - 蜂后禁衛軍!!");
                StartCoroutine(W_Violent());
                break;
            case 2:
                print("女王蜂 - 莊嚴懲擊!!");
                StartCoroutine(W_Slam());
                break;
            case 3:
                print("女王蜂 - 蜂王蜜!!");
                StartCoroutine(W_Flare());
                break;
        }
    }

    System.Collections.IEnumerator W_Atk()
    {
        Me.Anim.Play("Atk", 0, 0);

        int Your_Hp = You.HP;
        bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊

        yield return new WaitForSeconds(0.4f);

        MusicControl.SEPlay("BEE_hit");
        You.Damage(null, isPercentage * InterimStr, C);
        BattelControl.m_BattelNote.SaveDiary("女王蜂對敵人施展<color=#314FDFFF>普通攻擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");

        yield return new WaitForSeconds(1.5f); //結束動作緩衝

        Player.Over_T(); //計算中毒日
        Over_Trun(1.5f); //回合結束函數
    }

    System.Collections.IEnumerator W_Violent()
    {
        int Your_Hp = You.HP; //血量紀錄

        //人物主型攻擊
        Me.Anim.Play("Skill1", 0, 0);
        BattelControl.Map_B(true); //開啟黑幕
        // Each of the six hits deals InterimStr × D × isPercentage. D starts at 0.3 and is raised
        // by Player_Turn divided by 1000.
        float D = 0.3f + (BattelControl.Player_Turn / 1000);
        Skill_Army.gameObject.SetActive(false);
        MusicControl.SEPlay("BeeQueen/BQ_HA");
        yield return new WaitForSeconds(0.3f);
        Skill_Army.gameObject.SetActive(true);
        MusicControl.SEPlay("BeeQueen/Army");
        yield return new WaitForSeconds(0.7f);

        for (int x = 0; x < 6; ++x) //進入迴圈
        {
            bool C = UnityEngine.Random.Range(0, 100) <= Me.Cri_P; //是否暴擊
            MusicControl.SEPlay("BEE_hit");
            You.Damage(null, (InterimStr * D * isPercentage), C);
            yield return new WaitForSeconds(0.42f);
        }

        yield return new WaitForSeconds(1.3f); //結束動作緩衝
        BattelControl.m_BattelNote.SaveDiary("女王蜂對敵人施展<color=#314FDFFF>蜂后禁衛軍</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        BattelControl.Map_B(false); //關閉黑幕

        Player.Over_T(); //計算中毒日
        Over_Trun(0.9f); //回合結束函數
    }

    System.Collections.IEnumerator W_Slam()
    {
        int Your_Hp = You.HP; //血量紀錄

        //人物主型攻擊
        Me.Anim.Play("Skill2", 0, 0);
        BattelControl.Map_B(true); //開啟黑幕

        float D = 2.5F + (BattelControl.Player_Turn / 500); //傷害 = 本次等待時間 / 500 + 2.5倍 。
        // Rewritten, this crits when the 0–99 roll is at most Cri_P + D + 30. Example: Cri_P 20
        // and D 2.5 allow rolls up to 52, which is 53 of 100.
        bool C = UnityEngine.Random.Range(0, 100) - 30 <= Me.Cri_P + D; //是否暴擊，先縮小30

        Skill_Solemn.gameObject.SetActive(false);
        Skill_Solemn.gameObject.SetActive(true);

        MusicControl.SEPlay("BeeQueen/BQ_Solemn");

        yield return new WaitForSeconds(2.3f); //帥氣姿勢量

        MusicControl.SEPlay("BeeQueen/BQ_HA");

        yield return new WaitForSeconds(0.2f); //揮舞兵器前搖

        // Silence needs both a crit and a non-MVP target. A crit on an MVP goes to the plain
        // branch and is passed to Damage as a non-crit.
        if (C && !You.isMVP) //暴擊沉默
        {
            You.Damage("沉默", (InterimStr * D * isPercentage), true);
            You.Silence = 2;
            You.BuffRe(); //技能結束後，重整自身的狀態
            BattelControl.m_BattelNote.SaveDiary("女王蜂對敵人施展<color=#314FDFFF>莊嚴懲擊</color>，造成<color=#FF0000FF>沉默</color>2回合與<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        else //無暴擊狀態
        {
            You.Damage(null, (InterimStr * D * isPercentage), false);
            BattelControl.m_BattelNote.SaveDiary("女王蜂對敵人施展<color=#314FDFFF>莊嚴懲擊</color>，造成<color=#FF0000FF>" + (Your_Hp - You.HP) + "</color>傷害!");
        }
        MusicControl.SEPlay("BeeQueen/BQ_Solemn2");
        yield return new WaitForSeconds(1.8f); //技能結束後，等待時間

        BattelControl.Map_B(false); //關閉黑幕

        Player.Over_T();                //計算中毒日
        Over_Trun(0.9f);                //回合結束函數

        // This runs only after Over_Trun, so the effect stays visible until the coroutine's last
        // step.
        Skill_Solemn.gameObject.SetActive(false);
    }

    System.Collections.IEnumerator W_Flare()
    {
        Me.Anim.Play("Cure", 0, 0);

        BattelControl.Map_B(true); //開啟黑幕

        SkillHappy.gameObject.SetActive(false);
        Skill_Cure.gameObject.SetActive(false);
        Skill_Cure.gameObject.SetActive(true);

        MusicControl.SEPlay("BeeQueen/BQ_C");

        yield return new WaitForSeconds(0.8f);

        // The seven looped heals plus the one after the loop restore Poison_Damege eight times,
        // matching the Cure total written to the log.
        for (int x = 0; x < 7; ++x) //進入迴圈
        {
            MusicControl.SEPlay("BeeQueen/BQ_C2");
            Player.Damage(null, -Player.Poison_Damege, false);
            yield return new WaitForSeconds(0.7f);
        }

        Player.Damage(null, -Player.Poison_Damege, false);

        // The roll gives 0–3, so there is a 1 in 4 chance to show SkillHappy and close the turn at
        // 1.8 instead of 0.9.
        int isBuff = UnityEngine.Random.Range(0, 4);
        if (isBuff == 0)
        {
            SkillHappy.gameObject.SetActive(true);
        }
        int Cure = Mathf.CeilToInt(Player.Poison_Damege * 8);
        yield return new WaitForSeconds(1.3f); //結束動作緩衝
        BattelControl.m_BattelNote.SaveDiary("女王蜂施展<color=#314FDFFF>蜂王蜜</color>，恢復<color=#FF0000FF>" + Cure + "</color>生命!");
        BattelControl.Map_B(false); //關閉黑幕
        Player.Over_T(); //計算中毒日
        if (isBuff == 0)
        {
            Over_Trun(1.8f); //回合結束函數
        }
        else
        {
            Over_Trun(0.9f); //回合結束函數
        }
    }

    /// <summary>
    /// Same turn close as the archer's, except the base speed comes from isPlayerSpeed class 4.
    /// </summary>
    public void Over_Trun(float x)
    {
        BattelControl.Speed_Effectiveness.text = Mathf.CeilToInt(x * 100) + "%";
        Me.Speed = Mathf.CeilToInt(Me.Value_Computer.isPlayerSpeed(4, Me.Agi) * x);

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
