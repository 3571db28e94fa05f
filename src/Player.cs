/*
 * Holds one party member's battle stats and routes its actions to the class component that matches
 * its number. Awake caches the Animator, the party object and the damage-sound child. ReLife
 * rebuilds the stats from PlayerPrefs and the value computer, then calls isReset so the class
 * component can reset. isAtk either ends a stunned turn early or moves the character and hands the
 * attack to that component. Numbers 1 to 5 each need their own component on the same GameObject.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// 角色動畫
    /// </summary>
    [HideInInspector]
    public Animator Anim;

    /// <summary>
    /// 玩家小隊角色狀態的總集合
    /// </summary>
    [HideInInspector]
    public isPlayer_All Player_All;

    /// <summary>
    /// 角色傷害音效
    /// </summary>
    [HideInInspector]
    public GameObject DamegeSE;

    /// <summary>
    /// 角色編號
    /// </summary>
    public int Number_Player;

    /// <summary>
    /// 角色名子
    /// </summary>
    public string Name_Player;

    /// <summary>
    ///  數值計算器
    /// </summary>
    public isValue_Computer Value_Computer;

    //==============================角色的狀態數值
    /// <summary>
    /// 攻擊力處理
    /// </summary>
    [HideInInspector]
    public int Atk;

    /// <summary>
    /// 防禦力處理
    /// </summary>	
    [HideInInspector]
    public int Def;

    /// <summary>
    /// 敏捷力處理
    /// </summary>
    [HideInInspector]
    public int Agi;

    /// <summary>
    /// 幸運力處理
    /// </summary>
    [HideInInspector]
    public int Luk;

    /// <summary>
    /// 生命值處理
    /// </summary>
    [HideInInspector]
    public int HP;

    /// <summary>
    ///爆擊率
    /// </summary>
    [HideInInspector]
    public float Cri_P;

    /// <summary>
    /// 速度處理
    /// </summary>
    public int Speed;

    /// <summary>
    /// 減傷系統
    /// </summary>
    [HideInInspector]
    public float Defensive;

    /// <summary>
    /// 半殘減傷
    /// </summary>
    [HideInInspector]
    public float Defensive_Half;

    /// <summary>
    /// 待機位置x-3
    /// </summary>
    [HideInInspector]
    public Vector3 A_pos = new Vector3(-2.5f, 2, -3);

    /// <summary>
    /// 攻擊位置-2
    /// </summary>
    [HideInInspector]
    public Vector3 B_pos = new Vector3(-2.5f, 2, 0);

    void Awake()
    {
        Anim = gameObject.GetComponent<Animator>();
        // GameObject.Find returns null when no object named Player_ALL is active, so GetComponent
        // would then throw a NullReferenceException.
        Player_All = GameObject.Find("Player_ALL").GetComponent<isPlayer_All>();
        // The damage-sound object must be the first child in the hierarchy, because index 0 is
        // fixed here.
        DamegeSE = gameObject.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// 依照當前裝備計算數值
    /// </summary>
    public void ReLife()
    {
        // Numbers outside 1 to 5 match no case, so Atk, Def, Agi and Luk keep their previous
        // values.
        switch (Number_Player)
        {
            case 1:
            case 2:
            case 3:
                // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an unsaved
                // character starts every stat at 0.
                Atk = PlayerPrefs.GetInt("Player" + Number_Player + "_ATK");
                Def = PlayerPrefs.GetInt("Player" + Number_Player + "_DEF");
                Agi = PlayerPrefs.GetInt("Player" + Number_Player + "_AGI");
                Luk = PlayerPrefs.GetInt("Player" + Number_Player + "_LUK");
                break;
            case 4: //女王
                // Characters 4 and 5 have no saved stats of their own: each stat is a flat bonus
                // plus another character's saved stat, scaled and rounded up. With Player1_ATK at
                // 10, Atk is 3 + ceil(8.0) = 11.
                Atk = 3+Mathf.CeilToInt(PlayerPrefs.GetInt("Player1_ATK") * 0.8f  );
                Def = 2 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player1_DEF") * 0.8f);
                Agi = 5 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player3_AGI") * 0.8f);
                Luk = 5 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player2_LUK") * 0.8f);
                break;
            case 5://雪姬
                // Player3_ATK at 7 gives 2 + ceil(5.6) = 2 + 6 = 8.
                Atk = 2 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player3_ATK") * 0.8f);
                Def = 6 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player2_DEF") * 0.7f);
                Agi = 4 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player1_AGI") * 0.8f);
                Luk = 3 + Mathf.CeilToInt(PlayerPrefs.GetInt("Player2_LUK") * 0.9f);
                break;
        }

        HP = Value_Computer.isPlayerHP(Number_Player, Def, Agi, Luk);
        Cri_P = Value_Computer.isPlayerCRI(Number_Player, Atk, Luk);
        Speed = Value_Computer.isPlayerSpeed(Number_Player, Agi);
        // Scaling by 0.01 turns a computer result of 25 into 0.25.
        Defensive = Value_Computer.isPlayerDEF(Number_Player, Def, Luk) * 0.01f;
        // The wounded reduction is computed from half of Def and Luk, rounded up, so Def 7 counts
        // as 4.
        Defensive_Half = Value_Computer.isPlayerDEF(Number_Player, Mathf.CeilToInt(Def * 0.5f), Mathf.CeilToInt(Luk * 0.5f)) * 0.01f;

        // This runs after every derived value is set, so the class component resets against the
        // fresh stats.
        isReset();
    }

    public void isReset()
    {
        // GetComponent returns null when the expected component is missing, and the call then
        // throws a NullReferenceException.
        switch (Number_Player)
        {
            case 1:
                gameObject.GetComponent<isMagician>().isReset();
                break;
            case 2:
                gameObject.GetComponent<isWarrior>().isReset();
                break;
            case 3:
                gameObject.GetComponent<isArcher>().isReset();
                break;
            case 4:
                gameObject.GetComponent<isPlayQueen>().isReset();
                break;
            case 5:
                gameObject.GetComponent<isPlayYukihime>().isReset();
                break;
        }
    }

    /// <summary>
    ///普通攻擊
    /// </summary>
    public void isAtk(int x, float Percentage)
    {
        // A stunned party skips the attack. The turn still ends through Over_Trun with factor 1.2,
        // so the skipped turn goes through the same speed reset as any other.
        if (Player_All.BattelControl.isPlayer_Stun)
        {
            print("玩家暈了!!");
            switch (Number_Player)
            {
                case 1:
                    gameObject.GetComponent<isMagician>().Over_Trun(1.2f);
                    break;
                case 2:
                    gameObject.GetComponent<isWarrior>().Over_Trun(1.2f);
                    break;
                case 3:
                    gameObject.GetComponent<isArcher>().Over_Trun(1.2f);
                    break;
                case 4:
                    gameObject.GetComponent<isPlayQueen>().Over_Trun(1.2f);
                    break;
                case 5:
                    gameObject.GetComponent<isPlayYukihime>().Over_Trun(1.2f);
                    break;
            }
        }
        else
        {

            // The character is placed at A_pos before the class component starts its attack.
            gameObject.transform.position = A_pos;

            switch (Number_Player)
            {
                case 1:
                    gameObject.GetComponent<isMagician>().N_Atk(x, Percentage);
                    break;
                case 2:
                    gameObject.GetComponent<isWarrior>().N_Atk(x, Percentage);
                    break;
                case 3:
                    gameObject.GetComponent<isArcher>().N_Atk(x, Percentage);
                    break;
                case 4:
                    gameObject.GetComponent<isPlayQueen>().N_Atk(x, Percentage);
                    break;
                case 5:
                    gameObject.GetComponent<isPlayYukihime>().N_Atk(x, Percentage);
                    break;
            }
        }
    }
}
