/*
 * Runs one turn-based battle between the player's active hero and a single spawned monster, from
 * spawning through turn order and action menus to the bookkeeping kept in PlayerPrefs. Battel_Go
 * resets the scene through Battel_Re, spawns and adjusts the monster, and then Transitions plays
 * the entry sequence and finally clears GameOver. FixedUpdate fills both action bars while
 * GameOver and Full_Goal are false, and the first bar found at 500 sets Full_Goal and hands the
 * turn to isAtk, which either lets the monster act or opens the player's menus. The menu handlers
 * lead to attacks, quizzes through Topic, potions, hero swaps or an escape roll. Battel_End and
 * Exit_Battel close the fight, saving stars, correct answers and remaining boss HP, and destroying
 * the monster.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class _07_BattelControl : MonoBehaviour {
    [HideInInspector]
    public GameControl GameControl;
    [Header("【畫面灰階】")]
    public m_GrayChange GrayChange;
    public GameObject Lose_Declaration;
    [Header("【出題目的腳本】")]
    public _08_Topic Topic;
    [Header("【戰鬥的玩家】")]
    public isPlayer_All m_Player;
    [Header("【戰鬥的怪物】")]
    public isMonsterDistribution MonsterDistribution;
    public GameObject MonsterParent;
    [HideInInspector]
    public Monster m_Monster;
    [HideInInspector]
    public bool GameOver;
    [HideInInspector]
    public bool Full_Goal;
    [HideInInspector]
    public float Player_Turn;
    [HideInInspector]
    public float Monster_Turn;
    [Header("【雙方行動條】")]
    public GameObject SpeedBar_Player;
    public GameObject SpeedBar_Monster;
    public GameObject SpeedBar_SE_Player;
    public GameObject SpeedBar_SE_Monster;
    public GameObject You_Round;
    public Text Speed_Effectiveness;
    [Header("【是否有距離加成】")]
    public bool DistanceAdvantage;
    [HideInInspector]
    public bool isPlayer_Stun;
    [HideInInspector]
    public bool isMonster_Stun;
    [Header("【暈眩】")]
    public GameObject P_Stun;
    public GameObject M_Stun;
    [Header("【血條、狀態、名稱】")]
    public GameObject Option_Way;
    public Text P_HPText;
    public Image P_HPBar;
    public Text M_HPText;
    public Image M_HPBar;
    public Text MonsterName;
    public Text PlayerName;
    public GameObject Locking;
    public GameObject LVText;
    public Text LVText_text;
    public GameObject[] P_Buff_Img = new GameObject[8];
    public Text[] P_Buff_Txt = new Text[5];
    public GameObject[] M_Buff_Img = new GameObject[8];
    public Text[] M_Buff_Txt = new Text[5];
    public bool MusicSwitch;
    [Header("【戰鬥結束時會隱藏】")]
    public GameObject Hide;
    public GameObject Option_1;
    public GameObject Option_2;
    public GameObject Option_3;
    public GameObject Option_4;
    public GameObject Wait_Text;
    public Text Lose_Correct;
    [Header("【筆記】")]
    public isBattelNote m_BattelNote;

    [Header("【戰鬥中角色強化的詳細】")]
    public Text RoleReinforcement;
    [Header("【目前開放到第幾關】")]
    public int Over_Lv;
    [Header("【戰鬥結束時會開啟】")]
    public GameObject Win_Hanabi;
    public GameObject Win_Obj;
    public GameObject Information_left;
    [Header("【選擇角色與怪物】")]
    public GameObject isBoss;
    public Button m_NextAttack;
    public GameObject BossWarning;
    public Monster[] MMMMMMMMMMM = new Monster[20];

    [Header("【廣告】")]
    public AdmobBar m_AdmobBar;
    public AdmobGet m_AdmobGet;
    public AdmobInterstitial m_AdmobI;

    void Start() {
        // Keeps the action bars frozen until a battle has been set up and Transitions clears the
        // flag.
        GameOver = true;
    }
    /// <summary>
    /// Returns every battle flag and widget to its idle state and destroys the previous monster;
    /// any new per-battle state must also be reset here, because Battel_Go relies on this call
    /// before spawning.
    /// </summary>
    public void Battel_Re() {
        m_AdmobGet.checkingAD();
        Topic.Scoreboard.ReAnswer();
        LVText_text.text = "" + PlayerPrefs.GetInt("Lv");
        MusicSwitch = false;
        GameOver = true;
        m_NextAttack.interactable = false;
        DistanceAdvantage = false;
        BossWarning.gameObject.SetActive(false);
        Hide.gameObject.SetActive(false);
        Win_Hanabi.gameObject.SetActive(false);
        Win_Obj.gameObject.SetActive(false);
        isPlayer_Stun = isMonster_Stun = false;
        // -140 is the left end of the bar, matching a turn value of 0 in FixedUpdate's mapping.
        SpeedBar_Player.transform.localPosition = new Vector3(-140f, 7.5f, 0f);
        SpeedBar_Monster.transform.localPosition = new Vector3(-140f, 7.5f, 0f);
        SpeedBar_SE_Player.gameObject.SetActive(false);
        SpeedBar_SE_Monster.gameObject.SetActive(false);
        if (m_Monster != null) {
            Destroy(m_Monster.gameObject);
        }
        Speed_Effectiveness.text = "100%";
        Locking.gameObject.SetActive(false);
        P_Stun.gameObject.SetActive(false);
        M_Stun.gameObject.SetActive(false);
        You_Round.gameObject.SetActive(false);
        Option_1.gameObject.SetActive(false);
        Option_2.gameObject.SetActive(false);
    }
    /// <summary>
    /// Difficult picks where the monster comes from: 0 is a normal monster chosen from the saved
    /// Lv, 1 is a boss prefab loaded from Resources, and 2 is the fixed Monster_017 prefab.
    /// </summary>
    public void Battel_Go(int Difficult) {
        m_BattelNote.NullDiary();
        LeanTween.moveLocalY(Information_left.gameObject, 550f, 0.3f);
        Wait_Text.gameObject.SetActive(true);
        LVText.gameObject.SetActive(false);
        Option_Way.gameObject.SetActive(false);
        // Must run before the spawn below, because it destroys the current m_Monster; calling it
        // afterwards would destroy the new monster.
        Battel_Re();
        m_Player.ReLife();
        switch (Difficult) {
            case 0:
                m_Monster = Instantiate(MonsterDistribution.Normal_Monster[MonsterDistribution.Call_Normal_Monster(PlayerPrefs.GetInt("Lv"))]);
                break;
            case 1:
                if (PlayerPrefs.GetInt("Lv") < 30) {
                    // Below level 30 each level has its own boss asset, so Lv 7 loads "Boss/107".
                    GameObject GM = Instantiate(Resources.Load("Boss/" + (100+PlayerPrefs.GetInt("Lv")))) as GameObject;
                    m_Monster = GM.GetComponent<Monster>();
                }
                else {
                    // Integer Random.Range excludes its upper bound, so Boss_Pick is 1, 2 or 3 and
                    // the asset is Boss/131, Boss/132 or Boss/133.
                    int Boss_Pick = UnityEngine.Random.Range(1, 4);
                    GameObject GM = Instantiate(Resources.Load("Boss/" + (130 + Boss_Pick))) as GameObject;
                    m_Monster = GM.GetComponent<Monster>();
                }              
                break;
            case 2:
                m_Monster = Instantiate(MonsterDistribution.Monster_017);
                break;
        }
        print("召喚怪物" + m_Monster.name);
        m_Monster.transform.SetParent(MonsterParent.transform);
        m_Monster.transform.localPosition = new Vector3(2.5f, 2f, 0f);
        // Both bars start empty. Re_Value is called before the affix roll, so the multipliers
        // below act on the freshly reset stats.
        Player_Turn = Monster_Turn = 0;
        m_Monster.Re_Value();
        // Seven affixes numbered 0 to 6; the same number later picks the affix name in
        // Transitions.
        int Affix = UnityEngine.Random.Range(0, 7);
        int Language_Type = PlayerPrefs.GetInt("Player_Language");
        switch (Affix) {
            case 0:
                // Every stat change rounds up: Str 10 becomes 14, and Def 5 becomes ceil(3.5) = 4.
                m_Monster.Str = Mathf.CeilToInt(m_Monster.Str * 1.4f);
                m_Monster.Def = Mathf.CeilToInt(m_Monster.Def * 0.7f);
                break;
            case 1:
                m_Monster.Luk = Mathf.CeilToInt(m_Monster.Luk * 2.5f);
                break;
            case 2:
                m_Monster.Agi = Mathf.CeilToInt(m_Monster.Agi * 1.2f);
                break;
            case 3:
                m_Monster.Def = Mathf.CeilToInt(m_Monster.Def * 1.3f);
                m_Monster.Luk = Mathf.CeilToInt(m_Monster.Luk * 0.5f);
                break;
            case 4:
                // For an isMVP monster, Transitions later overwrites HP from MaxHP and the saved
                // BossHP, so this raise does not carry over to such monsters.
                m_Monster.HP = Mathf.CeilToInt(m_Monster.HP * 1.3f);
                break;
            case 5:
                m_Monster.Str = Mathf.CeilToInt(m_Monster.Str * 1.2f);
                break;
            case 6:
                m_Monster.HP = Mathf.CeilToInt(m_Monster.HP * 1.3f);
                m_Monster.Def = Mathf.CeilToInt(m_Monster.Def * 1.3f);
                m_Monster.Agi = Mathf.CeilToInt(m_Monster.Agi * 0.7f);
                break;
        }
        // The affix and language are passed along so that the prefixed name is shown only when the
        // monster appears.
        StartCoroutine(Transitions(Affix, Language_Type));
    }

    /// <summary>
    /// Plays the walk-in sequence and reveals the monster and hero. GameOver and Full_Goal are
    /// cleared only at the very end, so the bars cannot start while the entry animation runs.
    /// </summary>
    IEnumerator Transitions(int Affix, int Language_Type) {
        if (m_Monster.isMainBoss != 0) {
            // A main boss (isMainBoss non-zero) starts the music with a different second argument;
            // the boss branches below add a warning and a debut step.
            GameControl.MusicControl.MusicPlay(1, 1.3f);
        }
        else {
            GameControl.MusicControl.MusicPlay(1, 0);
        }
        LeanTween.pause(m_Player.gameObject);
        for (int x = 0; x < m_Player.Player_Hero.Length; x++) {
            m_Player.Player_Hero[x].Anim.Play("Walk", 0, 0f);
            m_Player.Player_Hero[x].ReLife();
        }
        LeanTween.moveLocalX(m_Player.gameObject, 3f, 0.7f);
        LeanTween.moveLocalX(GrayChange.gameObject, 0.75f, 0.7f);
        yield return new WaitForSeconds(0.5f);
        // This call and Transitions_B(true) further down bracket the repositioning and map change,
        // so those happen between the two calls.
        GameControl.Transitions_B(false);
        yield return new WaitForSeconds(0.7f);
        LVText.gameObject.SetActive(true);

        // For a boss the two checks add 0.2 s plus 0.7 s and call Boss_Debut; a normal monster
        // waits 1 s instead.
        if (m_Monster.isMainBoss != 0) {
            BossWarning.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            GameControl.MusicControl.SEPlay("Warning");
        }
        if (m_Monster.isMainBoss != 0) {
            yield return new WaitForSeconds(0.7f);
            m_Player.Boss_Debut(m_Monster.isMainBoss);
        }
        else {
            yield return new WaitForSeconds(1f);
        }
        // Snaps the player and the gray overlay back to their fight positions after the tweens,
        // then picks one of four maps (0 to 3); Option_2_Select later reads the chosen nowmap for
        // its map bonus.
        m_Player.gameObject.transform.localPosition = new Vector3(-5f, 2f, 0f);
        GrayChange.gameObject.transform.localPosition = new Vector3(0f, 0f, -30f);
        GameControl.MapControl.Map_Re(UnityEngine.Random.Range(0, 4));
        Hide.gameObject.SetActive(true);
        m_Monster.gameObject.SetActive(true);
        m_Monster.ReLife();
        // The affix table holds six language entries per affix, so an affix is found at
        // Affix*6 + Language_Type.
        MonsterName.text = "<color=#F29355FF>" + GameControl.Language.Affix_Name[Affix * 6 + Language_Type] + "</color>" + m_Monster.Name_Monster;

        //拿起BOSS血量
        if (m_Monster.isMVP == true) {
            // BossHP is a saved percentage: with MaxHP 800 and BossHP 75, HP becomes ceil(600) =
            // 600. M_Exit_Battel writes this value after each isMVP fight.
            m_Monster.HP = Mathf.CeilToInt(m_Monster.MaxHP * (PlayerPrefs.GetInt("BossHP") * 0.01f));
            M_HPText.text = "" + m_Monster.HP;
            M_HPBar.fillAmount = (float)m_Monster.HP / m_Monster.MaxHP;
        }

        GameControl.Transitions_B(true);
        // Picks one of three fight positions at random; the active hero this yields decides the
        // speed-bar icon and the name shown.
        m_Player.Fight_Pos(UnityEngine.Random.Range(0, 3));
        // The asset path is built from the hero number, so hero 2 loads Image/Speed/Player2_Speed;
        // the same lookup is repeated after a hero swap.
        Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + (m_Player.isFight_Hero.Number_Player) + "_Speed");
        SpeedBar_Player.GetComponent<Image>().sprite = SP;
        PlayerName.text = m_Player.isFight_Hero.Name_Player;
        LeanTween.moveLocalX(m_Player.gameObject, -2.5f, 0.3f);
        yield return new WaitForSeconds(0.35f);

        m_AdmobBar.OpenBanner(true);
        m_Player.isFight_Hero.Anim.Play("Wait", 0, 0f);
        // Bosses get a longer pause before the bars start.
        if (m_Monster.isMainBoss == 0) {
            yield return new WaitForSeconds(0.8f);
        }
        else {
            yield return new WaitForSeconds(1.6f);
        }
        GameOver = false;
        Full_Goal = false;
    }
    /// <summary>
    /// Advances both action bars by 7 units per second per point of Speed. Afterimage above 0 makes
    /// this 1.5 times faster and Freeze halves it. A hero with Speed 10 gains 70 units per second
    /// and fills the 500 in about 7.1 seconds. Inside FixedUpdate, Time.deltaTime returns the fixed
    /// step.
    /// </summary>
    void FixedUpdate() {
        if (!GameOver && !Full_Goal) {
            // Both sides use the same factor of 7, so only their relative Speed decides who acts
            // first: Speed 10 against Speed 15 gives 70 against 105 units per second.
            int Speed_1 = m_Player.isFight_Hero.Speed * 7;
            int Speed_2 = m_Monster.Speed * 7;

            //------------------ 【角色】的行動條------------------
            if (m_Player.Afterimage > 0) {
                Player_Turn += (Speed_1 * 1.5f) * Time.deltaTime;
            }
            else if (m_Player.Freeze == true) {
                Player_Turn += (Speed_1 * 0.5f) * Time.deltaTime;
            }
            else {
                Player_Turn += Speed_1 * Time.deltaTime;
            }
            // Maps 0–500 onto -140..140, so a turn value of 250 gives x = -140 + 140 = 0, the
            // middle of the bar.
            float Player_X = -140 + (Player_Turn / 500 * 280);
            SpeedBar_Player.transform.localPosition = new Vector3(Player_X, 7.5f, 0);

            //------------------ 【怪物】的行動條------------------
            if (m_Monster.Afterimage > 0) {
                Monster_Turn += (Speed_2 * 1.5f) * Time.deltaTime;
            }
            else if (m_Monster.Freeze == true) {
                Monster_Turn += (Speed_2 * 0.5f) * Time.deltaTime;
            }
            else {
                Monster_Turn += Speed_2 * Time.deltaTime;
            }
            float Monster_X = -140 + (Monster_Turn / 500 * 280);
            SpeedBar_Monster.transform.localPosition = new Vector3(Monster_X, 7.5f, 0);


            // The player is checked first, so if both bars pass 500 in the same step the player
            // acts. The monster's value stays above 500, and it takes its turn as soon as
            // Full_Goal is cleared.
            if (Player_Turn >= 500) {
                Full_Goal = true;
                // Pins the bar at the right end, because the value may overshoot 500.
                SpeedBar_Player.transform.localPosition = new Vector3(140f, 7.5f, 0);
                if (isPlayer_Stun == false) {
                    GameControl.MusicControl.SEPlay("GOAL");
                    // Deactivating and then reactivating in one step makes the effect object go
                    // through enabling again, which restarts it even if it was still showing.
                    SpeedBar_SE_Player.gameObject.SetActive(false);
                    SpeedBar_SE_Player.gameObject.SetActive(true);
                    StartCoroutine(isAtk(true, 0.7f));
                    Wait_Text.gameObject.SetActive(false);
                }
                else {
                    GameControl.MusicControl.SEPlay("_stun");
                    // A stunned side still uses up its turn, after a longer 1.5 s delay.
                    StartCoroutine(isAtk(true, 1.5f));
                }
                // Each reached turn uses up one Afterimage charge and ends Freeze before BuffRe is
                // called.
                m_Player.Afterimage--;
                m_Player.Freeze = false;
                m_Player.BuffRe();
            }
            else if (Monster_Turn >= 500) {
                Full_Goal = true;
                SpeedBar_Monster.transform.localPosition = new Vector3(140f, 7.5f, 0);
                if (isMonster_Stun == false) {
                    GameControl.MusicControl.SEPlay("GOAL");
                    SpeedBar_SE_Monster.gameObject.SetActive(false);
                    SpeedBar_SE_Monster.gameObject.SetActive(true);
                    StartCoroutine(isAtk(false, 0.7f));
                }
                else {
                    GameControl.MusicControl.SEPlay("_stun");
                    StartCoroutine(isAtk(false, 1.5f));
                }
                m_Monster.Afterimage--;
                m_Monster.Freeze = false;
                m_Monster.BuffRe();
            }
        }
    }
    /// <summary>
    /// Runs after a bar fills. A stunned player performs attack 99 and counts down Silence,
    /// Dragon_Fire and GodShield; otherwise the main menu opens and the distance bonus is checked.
    /// For the monster it calls m_Monster.isAtk and counts down its Dragon_Fire and GodShield.
    /// </summary>
    IEnumerator isAtk(bool isPlayer, float x) {
        if (isPlayer == true) {
            //---------------------- 在【玩家】那邊扣暈眩 ----------------------
            if (isPlayer_Stun == true) {
                yield return new WaitForSeconds(x);
                m_Player.isFight_Hero.isAtk(99, 1);
                m_Player.Silence--;
                m_Player.Dragon_Fire--;
                m_Player.GodShield--;
            }

            //---------------------- 正常 ----------------------
            else {
                You_Round.gameObject.SetActive(false);
                // Toggling off and then on restarts the turn banner even if it is still active.
                You_Round.gameObject.SetActive(true);
                GameControl.MusicControl.SEPlay("YouT");
                yield return new WaitForSeconds(x);
                Option_1.gameObject.SetActive(true);
                DistanceAdvantage = false;
                // The monster's bar position doubles as distance and is sampled once, when the
                // player's turn begins. Monster_Turn 300 gives x = -140 + 168 = 28, which is
                // inside the middle band.
                float MonsterPosX = SpeedBar_Monster.transform.localPosition.x;
                yield return new WaitForSeconds(0.3f);
                // Hero 1 gains inside (-40, 40), heroes 2 and 4 above 40, and heroes 3 and 5 below
                // -40. The bounds themselves and any other hero number give no bonus.
                switch (m_Player.isFight_Hero.Number_Player) {
                    case 1:
                        if (MonsterPosX > -40f && MonsterPosX < 40f) {
                            print("魔法師 - 中距離傷害加成!!");
                            Locking.gameObject.SetActive(true);
                            DistanceAdvantage = true;
                            GameControl.MusicControl.SEPlay("Lock");
                        }
                        break;
                    case 2:
                    case 4:
                        if (MonsterPosX > 40f) {
                            print("戰士or女王蜂 - 近距離傷害加成!!");
                            Locking.gameObject.SetActive(true);
                            DistanceAdvantage = true;
                            GameControl.MusicControl.SEPlay("Lock");
                        }
                        break;
                    case 3:
                    case 5:
                        if (MonsterPosX < -40f) {
                            print("弓箭手or雪姬 - 遠距離傷害加成!!");
                            Locking.gameObject.SetActive(true);
                            DistanceAdvantage = true;
                            GameControl.MusicControl.SEPlay("Lock");
                        }
                        break;
                }
                // Freezes the bars while the player chooses; the chosen action clears this flag
                // again.
                GameOver = true;
            }
            //---------------------- 這裡是【玩家】那邊結束 ----------------------
        }
        else {
            yield return new WaitForSeconds(x);
            m_Monster.isAtk();
            m_Monster.Dragon_Fire--;
            m_Monster.GodShield--;
        }
    }
    /// <summary>
    /// Main menu: 1 opens the skill list prepared for the active hero, 2 the potion menu, 3 the
    /// hero-swap menu, and 4 tries to escape.
    /// </summary>
    public void Option_1_Select(int x) {
        GameControl.MusicControl.SEPlay("Touch");
        Option_1.gameObject.SetActive(false);
        switch (x) {
            case 1:
                Option_2.gameObject.GetComponent<isSkill_Selection>().Judge_Skill(m_Player.isFight_Hero.Number_Player);
                Option_2.gameObject.SetActive(true);
                break;
            case 2:
                Option_3.gameObject.SetActive(true);
                break;
            case 3:
                // With VIP at 999 or at least 35 watched ads all five swap buttons are set;
                // otherwise only the first three are, and buttons 4 and 5 keep whatever state they
                // had.
                if (PlayerPrefs.GetInt("VIP") == 999 || PlayerPrefs.GetInt("ADWatch") >= 35) {
                    for (int i = 0; i < 5; i++) {
                        // Button i belongs to hero i+1, so the button of the hero already fighting
                        // is disabled.
                        bool isActive = (i + 1 != m_Player.isFight_Hero.Number_Player);
                        m_Player.Change_Btn[i].interactable = isActive;
                    }
                }
                else {
                    for (int i = 0; i < 3; i++) {
                        bool isActive = (i + 1 != m_Player.isFight_Hero.Number_Player);
                        m_Player.Change_Btn[i].interactable = isActive;
                    }
                }
                Option_4.gameObject.SetActive(true);
                break;
            case 4:
                StartCoroutine(M_Option_Battel());
                break;
        }
    }
    public void Option_Change(int x) {
        StartCoroutine(M_Option_Change(x));
    }
    /// <summary>
    /// Swaps the active hero, waits for the change to play out, refreshes the bar icon and name,
    /// logs the choice by index 0–4, and then lets the bars run. Player_Turn and Full_Goal are left
    /// untouched here.
    /// </summary>
    IEnumerator M_Option_Change(int x) {
        Option_4.gameObject.SetActive(false);
        m_Player.Change_Pos(x);
        yield return new WaitForSeconds(1.5f);
        Sprite SP = Resources.Load<Sprite>("Image/Speed/Player" + (m_Player.isFight_Hero.Number_Player) + "_Speed");
        SpeedBar_Player.GetComponent<Image>().sprite = SP;
        PlayerName.text = m_Player.isFight_Hero.Name_Player;
        Wait_Text.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        switch (x) {
            case 0:
                m_BattelNote.SaveDiary("上吧" + "<color=#314FDFFF>" + "亞莉亞" + "</color>" + "，就決定是妳了！");
                break;
            case 1:
                m_BattelNote.SaveDiary("上吧" + "<color=#314FDFFF>" + "萊諾" + "</color>" + "，就決定是你了！");
                break;
            case 2:
                m_BattelNote.SaveDiary("上吧" + "<color=#314FDFFF>" + "夏佐" + "</color>" + "，就決定是你了！");
                break;
            case 3:
                m_BattelNote.SaveDiary("上吧" + "<color=#314FDFFF>" + "女王蜂" + "</color>" + "，就決定是妳了！");
                break;
            case 4:
                m_BattelNote.SaveDiary("上吧" + "<color=#314FDFFF>" + "舞雪姬" + "</color>" + "，就決定是妳了！");
                break;
        }
        GameOver = false;
    }
    /// <summary>
    /// Escape roll: NotRun is 1–99 and the escape succeeds when Running exceeds it. Exercise
    /// battles always succeed with 100. Talent1 level 10 gives 95 and fails on rolls 95–99. Level 3
    /// gives 3*7+20 = 41 and succeeds on rolls 1–40, which is 40 of 99.
    /// </summary>
    IEnumerator M_Option_Battel() {
        // ---------------------- 【逃跑成功 - 計算機率】 ----------------------
        int NotRun = UnityEngine.Random.Range(1, 100);
        int Running = 0;
        if (GameControl.isMonsterType == GameControl.MonsterType.Exercise) {
            Running = 100;
        }
        else if (PlayerPrefs.GetInt("Talent1_Lv") == 10) {
            Running = 95;
        }
        else {
            Running = PlayerPrefs.GetInt("Talent1_Lv") * 7 + 20;
        }

        // ---------------------- 【逃跑成功】 ----------------------
        if (Running > NotRun) {
            // A successful escape tears down the battle like a finished fight, but it awards
            // nothing and writes no PlayerPrefs, and then shows an interstitial ad.
            GameControl.MusicControl.SEPlay("Run");
            GameControl.MusicControl.MusicPlay(0, 0);
            Wait_Text.gameObject.SetActive(true);
            LeanTween.moveLocalX(m_Player.isFight_Hero.gameObject, -1f, 0.2f);
            LeanTween.moveLocalX(GameControl.CameraRoom.gameObject, 0f, 0.5f);
            GameOver = true;
            Hide.gameObject.SetActive(false);
            Win_Hanabi.gameObject.SetActive(false);
            Win_Obj.gameObject.SetActive(false);
            GameControl.Transitions_B(false);
            yield return new WaitForSeconds(0.5f);
            // The monster is destroyed behind the transition, after the 0.5 s wait.
            if (m_Monster != null) {
                Destroy(m_Monster.gameObject);
            }
            m_Player.Normal_Pos();
            Option_Way.gameObject.SetActive(true);
            Wait_Text.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            m_AdmobBar.OpenBanner(false);
            GameControl.Transitions_B(true);
            GameControl.OOO_anim.SetBool("IN", true);
            LeanTween.moveLocalY(Information_left.gameObject, 430f, 0.3f);
            print("逃跑成功!");
            yield return new WaitForSeconds(0.1f);
            m_AdmobI.ShowAd();
        }

        // ---------------------- 【逃跑失敗】 ----------------------
        else {
            // A failed escape costs the turn: the hero steps back and forth, Over_T runs, and the
            // hero's own Over_Trun is called with 1.2 according to its number.
            Wait_Text.gameObject.SetActive(true);
            LeanTween.moveLocalX(m_Player.isFight_Hero.gameObject, -1f, 0.2f);
            yield return new WaitForSeconds(0.6f);
            GameControl.MusicControl.SEPlay("NotRun");
            LeanTween.moveLocalX(m_Player.isFight_Hero.gameObject, 0f, 0.2f);
            yield return new WaitForSeconds(0.5f);
            // GameOver is cleared here, but the bars move again only once Full_Goal is also
            // cleared.
            GameOver = false;
            m_Player.Over_T();
            yield return new WaitForSeconds(0.5f);
            switch (m_Player.isFight_Hero.Number_Player) {
                case 1:
                    m_Player.isFight_Hero.GetComponent<isMagician>().Over_Trun(1.2f);
                    break;
                case 2:
                    m_Player.isFight_Hero.GetComponent<isWarrior>().Over_Trun(1.2f);
                    break;
                case 3:
                    m_Player.isFight_Hero.GetComponent<isArcher>().Over_Trun(1.2f);
                    break;
                case 4:
                    m_Player.isFight_Hero.GetComponent<isPlayQueen>().Over_Trun(1.2f);
                    break;
                case 5:
                    m_Player.isFight_Hero.GetComponent<isPlayYukihime>().Over_Trun(1.2f);
                    break;
            }
            m_BattelNote.SaveDiary("逃跑失敗了！");
        }
    }
    /// <summary>
    /// Builds a damage bonus in percent for the chosen skill and writes each part as a line in
    /// RoleReinforcement, then either attacks directly or opens a quiz through Topic with that
    /// bonus. Example: Talent4 level 4, distance lock, Talent8 level 3, hero 2 on map 1 gives 25 +
    /// 4 + 30 + 6 + 35 = 100.
    /// </summary>
    public void Option_2_Select(int x) {
        GameControl.MusicControl.SEPlay("Touch");
        // Cleared as soon as a skill is picked, but Full_Goal still holds the bars.
        GameOver = false;
        Option_2.gameObject.SetActive(false);

        // ---------------------- 【戰鬥增益計算】 ----------------------
        if (m_Player.isFight_Hero.Number_Player == 3) {
            // Hero 3 using skill 2 or 3 sets voiceCoin[0] to a fifth of the saved music volume.
            if (x == 2 || x == 3) {
                GameControl.MusicControl.voiceCoin[0].volume = PlayerPrefs.GetFloat("Music_Value") * 0.2f;
            }
        }
        int Damage = 25;//【寫定義的屬性增傷】
        // This is an assignment, not an append, so the breakdown restarts with every skill choice.
        RoleReinforcement.text = "\n基本傷害+<color=#FDFF72FF>25%</color>";
        //武器精鍊
        if (PlayerPrefs.GetInt("Talent4_Lv") == 10) {
            Damage = Damage + 15;
            RoleReinforcement.text = RoleReinforcement.text + "\n武器精鍊+<color=#FDFF72FF>15%</color>";
        }
        else {
            // Below level 10, Talent4 adds its level as a percent; level 10 jumps to 15.
            Damage = Damage + PlayerPrefs.GetInt("Talent4_Lv");
            RoleReinforcement.text = RoleReinforcement.text + "\n武器精鍊+<color=#FDFF72FF>" + PlayerPrefs.GetInt("Talent4_Lv") + "%</color>";
        }
        //定位、弱點
        if (DistanceAdvantage == true) {
            // Talent8 counts only together with the distance lock. It adds twice its level, or 25
            // at level 10.
            Damage = Damage + 30;
            RoleReinforcement.text = RoleReinforcement.text + "\n我鎖定你了+<color=#FDFF72FF>30%</color>";
            if (PlayerPrefs.GetInt("Talent8_Lv") == 10) {
                Damage = Damage + 25;
                RoleReinforcement.text = RoleReinforcement.text + "\n發現弱點+<color=#FDFF72FF>25%</color>";
            }
            else {
                Damage = Damage + PlayerPrefs.GetInt("Talent8_Lv") * 2;
                RoleReinforcement.text = RoleReinforcement.text + "\n發現弱點+<color=#FDFF72FF>" + PlayerPrefs.GetInt("Talent8_Lv") * 2 + "%</color>";
            }
                
        }
        //鬥志
        if (m_Player.Fight == true) {
            Damage = Damage + 100;
            // The Fight bonus is used up by any choice on this menu, normal attack included.
            m_Player.Fight = false;
            RoleReinforcement.text = RoleReinforcement.text + "\n鬥志狀態+<color=#FDFF72FF>100%</color>";
        }
        //藍水
        if (GameControl.ManaTime.m_Mana > 0) {
            // The mana bonus applies while ManaTime.m_Mana is above 0 and is not used up here.
            Damage = Damage + 45;
            RoleReinforcement.text = RoleReinforcement.text + "\n瑪娜藥水+<color=#FDFF72FF>45%</color>";
        }
        //地圖加成
        switch (m_Player.isFight_Hero.Number_Player) {
            case 1:
                if (GameControl.MapControl.nowmap == 3) {
                    Damage = Damage + 30;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖適應+<color=#FDFF72FF>30%</color>";
                }
                else if (GameControl.MapControl.nowmap == 0) {
                    Damage = Damage + 10;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖適應+<color=#FDFF72FF>10%</color>";
                }
                break;
            case 2:
                if (GameControl.MapControl.nowmap == 1) {
                    Damage = Damage + 35;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖適應+<color=#FDFF72FF>35%</color>";
                }
                else if (GameControl.MapControl.nowmap == 2) {
                    Damage = Damage - 25;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖不適應-<color=#FF4444FF>25%</color>";
                }
                break;
            case 3:
                if (GameControl.MapControl.nowmap == 0) {
                    Damage = Damage + 25;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖適應+<color=#FDFF72FF>25%</color>";
                }
                else if (GameControl.MapControl.nowmap == 3) {
                    Damage = Damage - 18;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖不適應-<color=#FF4444FF>18%</color>";
                }
                break;
            case 4:
                if (GameControl.MapControl.nowmap == 0) {
                    Damage = Damage + 25;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖適應+<color=#FDFF72FF>25%</color>";
                }
                break;
            case 5:
                if (GameControl.MapControl.nowmap == 2) {
                    Damage = Damage + 40;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖適應+<color=#FDFF72FF>40%</color>";
                }
                else if (GameControl.MapControl.nowmap == 1) {
                    Damage = Damage - 25;
                    RoleReinforcement.text = RoleReinforcement.text + "\n地圖不適應-<color=#FF4444FF>25%</color>";
                }
                break;
        }
        // ---------------------- 【戰鬥增益計算出】 ----------------------

        //判斷是出題攻擊，還是直接攻擊
        switch (x) {
            case 0:
                print("發動普通攻擊!!");
                m_Player.isFight_Hero.isAtk(0, 1f);
                Wait_Text.gameObject.SetActive(true);
                break;
            case 1:
                print("發動第一技能!!");
                if (m_Player.isFight_Hero.Number_Player == 1) {
                    Map_B(true);
                    Topic.gameObject.SetActive(true);
                    if (m_Player.Dragon_Fire > 0) {
                        // Dragon_Fire adds 50 only to hero 1's first skill; the note line is
                        // appended after Topic has received the value.
                        Topic.isTestAwake(1, Damage + 50);
                        RoleReinforcement.text = RoleReinforcement.text + "\n龍炎藥劑+<color=#FDFF72FF>50%</color>";
                    }
                    else {
                        Topic.isTestAwake(1, Damage);
                    }
                }
                else if (m_Player.isFight_Hero.Number_Player == 4) {
                    Map_B(true);
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(1, Damage);
                }
                else if (m_Player.isFight_Hero.Number_Player == 5) {
                    Map_B(true);
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(1, Damage);
                }
                else {
                    m_Player.isFight_Hero.isAtk(1, 1f);
                    Wait_Text.gameObject.SetActive(true);
                }
                break;
            case 2:
                print("發動第二技能!!");
                Map_B(true);
                Topic.gameObject.SetActive(true);
                Topic.isTestAwake(2, Damage);
                break;
            case 3:
                print("發動第三技能!!");
                // Map_B(true) runs before the hero check, so the map also darkens for hero 4's
                // direct attack.
                Map_B(true);
                if (m_Player.isFight_Hero.Number_Player == 2 && m_Player.Dragon_Fire > 0) {
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(3, Damage + 70);
                    RoleReinforcement.text = RoleReinforcement.text + "\n龍炎藥劑+<color=#FDFF72FF>70%</color>";
                }
                else if (m_Player.isFight_Hero.Number_Player == 4) {
                    m_Player.isFight_Hero.isAtk(3, 1f);
                    Wait_Text.gameObject.SetActive(true);
                }
                else {
                    Topic.gameObject.SetActive(true);
                    Topic.isTestAwake(3, Damage);
                }
                break;
        }
    }
    /// <summary>
    /// Closes the quiz panel and performs skill x, passing Percentage to the hero's isAtk where the
    /// direct attacks above pass 1.
    /// </summary>
    public void Option_2_SkillAttack(int x, float Percentage) {
        Topic.gameObject.SetActive(false);
        m_Player.isFight_Hero.isAtk(x, Percentage);
        Wait_Text.gameObject.SetActive(true);
    }

    //技能回退通用的按鈕
    public void Re_Option() {
        Option_4.gameObject.SetActive(false);
        Option_3.gameObject.SetActive(false);
        Option_2.gameObject.SetActive(false);
        Option_1.gameObject.SetActive(true);
    }
    /// <summary>
    /// GameOver is cleared at once, but the bars stay still until M_Water resets Full_Goal at its
    /// end.
    /// </summary>
    public void Option_Use_Drink(int x) {
        Option_3.gameObject.SetActive(false);
        GameOver = false;
        StartCoroutine(M_Water(x));
        Wait_Text.gameObject.SetActive(true);
    }
    /// <summary>
    /// Applies potion Water_Number, ends the turn through the hero's Over_Trun with WaterSpeed,
    /// resets the player's bar, and counts down statuses. Healing potions pass negative amounts to
    /// Damage in three ticks, 0.3 s apart. A number not listed skips straight to the ending with
    /// WaterSpeed 0.
    /// </summary>
    IEnumerator M_Water(int Water_Number) {
        float WaterSpeed = 0f;
        float WaterAdd = 0f;
        if (PlayerPrefs.GetInt("Talent3_Lv") == 10) {
            // Talent3 scales healing: level 5 gives 1 + 0.2 = 1.2, and level 10 jumps to 1.45.
            WaterAdd = 1.45f;
        }
        else {
            WaterAdd = 1 + (PlayerPrefs.GetInt("Talent3_Lv") * 0.04f);
        }
        // HP before drinking, so the note reports the change that Damage actually made.
        int Player_HP = m_Player.HP;
        switch (Water_Number) {
            case 4:
                GameControl.MusicControl.SEPlay("DrinkWater");
                for (int x = 0; x < 3; x++) {
                    m_Player.Damage(null, WaterAdd * UnityEngine.Random.Range(-13, -22), false);
                    yield return new WaitForSeconds(0.3f);
                }
                WaterSpeed = 2f;
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>紅色藥水</color>，恢復<color=#FF0000FF>" + (m_Player.HP - Player_HP) + "</color>生命！");
                break;
            case 5:
                GameControl.MusicControl.SEPlay("DrinkWater");
                for (int x = 0; x < 3; x++) {
                    m_Player.Damage(null, WaterAdd * UnityEngine.Random.Range(-45, -57), false);
                    yield return new WaitForSeconds(0.3f);
                }
                WaterSpeed = 1.7f;
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>黃色藥水</color>，恢復<color=#FF0000FF>" + (m_Player.HP - Player_HP) + "</color>生命！");
                break;
            case 6:
                GameControl.MusicControl.SEPlay("DrinkWater");
                for (int x = 0; x < 3; x++) {
                    m_Player.Damage(null, WaterAdd * UnityEngine.Random.Range(-113, -135), false);
                    yield return new WaitForSeconds(0.3f);
                }
                WaterSpeed = 1.5f;
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>白色藥水</color>，恢復<color=#FF0000FF>" + (m_Player.HP - Player_HP) + "</color>生命！");
                break;
            case 8:
                GameControl.MusicControl.SEPlay("Dragon_Fire");
                // Set to 6 because the countdown at the end of this coroutine runs right away,
                // leaving the 5 turns the note announces; GodShield works the same way.
                m_Player.Dragon_Fire = 6;
                WaterSpeed = 1.5f;
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>龍炎藥劑</color>，獲得<color=#FF0000FF>龍炎</color>5回合！");
                break;
            case 9:
                GameControl.MusicControl.SEPlay("GodShield");
                m_Player.GodShield = 6;
                WaterSpeed = 1.5f;
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>龜甲藥劑</color>，獲得<color=#FF0000FF>堅盾</color>5回合！");
                break;
            case 10:
                GameControl.MusicControl.SEPlay("GodTree");
                //先加血
                m_Player.Damage(null, WaterAdd * UnityEngine.Random.Range(-7, -100), false);
                //清空debuff
                m_Player.Silence = 0;
                m_Player.Poison = 0;
                m_Player.LowDef = false;
                WaterSpeed = 2f;
                m_Player.BuffRe();
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("使用<color=#314FDFFF>神樹藥劑</color>，解除沉默、中毒、破盾！");
                break;
            case 11:
                // Snake poison: each hit is Luk*10 when the monster is poisoned and 1 otherwise.
                // Four hits follow, then a final hit multiplied by (1 + Poison) that also clears
                // the poison. With Luk 8 and Poison 3 the total is 4*80 + 80*4 = 640.
                int Monster_Hp = m_Monster.HP;
                Map_B(true);
                float DM = 0;
                //中毒時依幸運值計算傷害
                if (m_Monster.Poison > 0) {
                    DM = m_Player.isFight_Hero.Luk * 10;
                }
                else {
                    DM = 1;
                }
                GameControl.MusicControl.SEPlay("A515");
                yield return new WaitForSeconds(0.4f);
                for (int x = 0; x < 4; x++) {
                    m_Monster.Damage(null, DM, false);
                    yield return new WaitForSeconds(0.2f);
                }

                yield return new WaitForSeconds(0.3f);
                m_Monster.Damage(null, DM * (1 + m_Monster.Poison), false);
                m_Monster.Poison = 0;
                m_Monster.BuffRe();
                GameControl.MusicControl.SEPlay("Poison_A");
                yield return new WaitForSeconds(1f);
                m_BattelNote.SaveDiary("對敵人使用<color=#314FDFFF>蛇毒藥劑</color>，造成<color=#FF0000FF>" + (Monster_Hp - m_Monster.HP) + "</color>傷害!");
                // Map_B(false) happens only in this case; the heal and buff potions never darken
                // the map.
                Map_B(false);
                WaterSpeed = 1f;
                break;
        }
        yield return new WaitForSeconds(1f);
        // Each hero number has its own component type, so Over_Trun is reached through a switch;
        // numbers outside 1–5 skip it.
        switch (m_Player.isFight_Hero.Number_Player) {
            case 1:
                m_Player.isFight_Hero.GetComponent<isMagician>().Over_Trun(WaterSpeed);
                break;
            case 2:
                m_Player.isFight_Hero.GetComponent<isWarrior>().Over_Trun(WaterSpeed);
                break;
            case 3:
                m_Player.isFight_Hero.GetComponent<isArcher>().Over_Trun(WaterSpeed);
                break;
            case 4:
                m_Player.isFight_Hero.GetComponent<isPlayQueen>().Over_Trun(WaterSpeed);
                break;
            case 5:
                m_Player.isFight_Hero.GetComponent<isPlayYukihime>().Over_Trun(WaterSpeed);
                break;
        }
        //玩家行動條歸回
        Player_Turn = 0;
        Full_Goal = false;
        //蓋印-------------------------
        m_Player.Silence--;
        // Potion turns count down the same three statuses as a stunned player turn in isAtk.
        m_Player.Dragon_Fire--;
        m_Player.GodShield--;
        m_Player.BuffRe();
        //蓋印-------------------------
    }
    /// <summary>
    /// isPlayer is negated into Time_CT's win flag, so passing true runs the defeat sequence and
    /// false runs the victory one.
    /// </summary>
    public void Battel_End(bool isPlayer) {
        StartCoroutine(Time_CT(!isPlayer));
    }
    /// <summary>
    /// Freezes the bars and hides the battle widgets. A win plays a slow-motion camera move,
    /// fireworks and the settlement; a loss fades to gray and records correct answers.
    /// </summary>
    IEnumerator Time_CT(bool win) {
        GameOver = true;
        Hide.gameObject.SetActive(false);
        P_Stun.gameObject.SetActive(false);
        M_Stun.gameObject.SetActive(false);
        if (win == true) {
            // WaitForSeconds runs on scaled time, so 0.35 s at timeScale 0.1 lasts about 3.5 real
            // seconds before normal speed returns.
            Time.timeScale = 0.1f;
            GameControl.CameraRoom.Play("Roomin", 0, 0);
            yield return new WaitForSeconds(0.35f);
            Time.timeScale = 1f;
            yield return new WaitForSeconds(1.5f);
            LeanTween.moveLocalX(GameControl.CameraRoom.gameObject, -0.3f, 0.5f);
            GameControl.MusicControl.SEPlay("win_good");
            Win_Hanabi.gameObject.SetActive(true);
            Wait_Text.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.8f);
            Win_Obj.gameObject.SetActive(true);
            switch (GameControl.isMonsterType) {
                case GameControl.MonsterType.Monster:
                    // Star rises by one per ordinary monster win and stops at 3; a boss win below
                    // Over_Lv resets it to 0. Other monster types leave it alone.
                    if (PlayerPrefs.GetInt("Star") < 3) {
                        PlayerPrefs.SetInt("Star", PlayerPrefs.GetInt("Star") + 1);
                    }
                    break;
                case GameControl.MonsterType.Boss:
                    if (PlayerPrefs.GetInt("Lv") < Over_Lv) {
                        PlayerPrefs.SetInt("Star", 0);
                    }
                    break;
            }
            Win_Obj.GetComponent<isSettlement>().Settlement_Score();
            print("勝利!!");
            m_Monster.gameObject.SetActive(false);
        }
        else {
            yield return new WaitForSeconds(1.2f);
            Wait_Text.gameObject.SetActive(false);
            for (int x = 1; x < 6; x++) {
                // Five steps of 0.1 s raise grayScaleAmount through 0.2, 0.4, 0.6, 0.8 and 1.0.
                GrayChange.grayScaleAmount = x * 0.2f;
                yield return new WaitForSeconds(0.1f);
            }
            int Correct_Answer = Win_Obj.GetComponent<isSettlement>().Scoreboard.Correct_Answer;
            Lose_Correct.text = "3.本次戰鬥共答對 " + Correct_Answer + " 題！";
            yield return new WaitForSeconds(0.2f);
            // Adds this battle's correct answers to the saved running total; only the defeat path
            // does this here.
            PlayerPrefs.SetInt("Correct", PlayerPrefs.GetInt("Correct") + Correct_Answer);
            Lose_Declaration.gameObject.SetActive(true);
            print("戰敗...");
        }
    }
    /// <summary>
    /// Starts the exit coroutine, whose steps up to its first wait run before the banner is closed
    /// and the gold is refreshed.
    /// </summary>
    public void Exit_Battel(bool isWin) {
        StartCoroutine(M_Exit_Battel(isWin));
        m_AdmobBar.OpenBanner(false);
        GameControl.Refresh_Gold();
    }
    /// <summary>
    /// Both branches return to the map screen in the same way. They differ in the BossHP saved for
    /// isMVP monsters and in the interstitial ad, which is shown only after a loss.
    /// </summary>
    IEnumerator M_Exit_Battel(bool iswin) {
        GameControl.MusicControl.MusicPlay(0, 0);
        M_Stun.gameObject.SetActive(false);
        if (iswin == true) {
            if (m_Monster.isMVP == true) {

                //做一個普通Boss打贏特別給予回血
                PlayerPrefs.SetInt("BossHP", 100);
                print("打贏，所以Boss還有生命100");
            }
            GameOver = true;
            Hide.gameObject.SetActive(false);
            Win_Hanabi.gameObject.SetActive(false);
            Win_Obj.gameObject.SetActive(false);
            Wait_Text.gameObject.SetActive(false);
            GameControl.Transitions_B(false);
            yield return new WaitForSeconds(0.5f);
            if (m_Monster != null) {
                Destroy(m_Monster.gameObject);
            }
            m_Player.Normal_Pos();
            GrayChange.grayScaleAmount = 0;
            Lose_Declaration.SetActive(false);
            Option_Way.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            GameControl.Transitions_B(true);
            GameControl.OOO_anim.SetBool("IN", true);
            //在小窗
            LeanTween.moveLocalY(Information_left.gameObject, 430f, 0.3f);
        }
        else {
            if (m_Monster.isMVP == true) {
                //BOSS頂掉前一關的血至最低五成

                //BOSS走第30關不減
                if (PlayerPrefs.GetInt("Lv") != 30) {
                    // Remaining boss HP as a percent, rounded up and kept within 50–100: 600 of
                    // 800 stores 75, while 300 of 800 gives 38 and stores 50. Transitions applies
                    // it to the next isMVP spawn.
                    int Boss_HP = Mathf.CeilToInt(((float)m_Monster.HP / m_Monster.MaxHP) * 100);
                    if(Boss_HP >= 100) {
                        PlayerPrefs.SetInt("BossHP", 100);
                    }
                    else if(Boss_HP <= 50) {
                        PlayerPrefs.SetInt("BossHP", 50);
                    }
                    else {
                        PlayerPrefs.SetInt("BossHP", Boss_HP);
                    }
                }
                else {
                    PlayerPrefs.SetInt("BossHP", 100);
                }
            }
            GameOver = true;
            Hide.gameObject.SetActive(false);
            Win_Hanabi.gameObject.SetActive(false);
            Win_Obj.gameObject.SetActive(false);
            Wait_Text.gameObject.SetActive(false);
            GameControl.Transitions_B(false);
            yield return new WaitForSeconds(0.5f);
            if (m_Monster != null) {
                Destroy(m_Monster.gameObject);
            }
            m_Player.Normal_Pos();
            GrayChange.grayScaleAmount = 0;
            Lose_Declaration.SetActive(false);
            Option_Way.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            GameControl.Transitions_B(true);
            GameControl.OOO_anim.SetBool("IN", true);
            //在小窗
            LeanTween.moveLocalY(Information_left.gameObject, 430f, 0.3f);
            yield return new WaitForSeconds(0.1f);
            m_AdmobI.ShowAd();
        }
    }
    /// <summary>
    /// Drives the Black parameter of the map Animator; it is set to true for quizzes and the snake
    /// poison, and back to false after the poison.
    /// </summary>
    public void Map_B(bool mask) {
        GameControl.MapBlack.SetBool("Black", mask);
    }
    /// <summary>
    /// Quits the application; this has no effect inside the Unity editor.
    /// </summary>
    public void Exit() {
        Application.Quit();
    }
}
