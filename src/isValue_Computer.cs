/*
 * Turns a character number from 1 to 5 and that character's stats into the figures the value page
 * shows: health, damage, damage reduction percent, critical chance percent and speed. Each method
 * picks per-character weights in a switch and keeps no state. A number outside 1 to 5 leaves the
 * result at 0.
 */
using UnityEngine;

public class isValue_Computer : MonoBehaviour
{

    /// <summary>
    /// Health is a base value plus a rounded-up weighted sum. For example, character 1 with DEF 10,
    /// AGI 4 and LUK 3 gives 40 + 10 + 7.5 = 57.5, which rounds up to 58, so HP is 93.
    /// </summary>
    public int isPlayerHP(int Player_Number, int DEF, int AGI, int LUK)
    {
        int HP  = 0;
        switch (Player_Number)
        {
            case 1://布勒
                HP = 35 + Mathf.CeilToInt(DEF * 4 + AGI * 2.5f + LUK * 2.5f);
                break;
            case 2://赫爾
                HP = 65 + Mathf.CeilToInt(DEF * 6 + AGI * 3 + LUK * 3);
                break;
            case 3://密歌兒
                HP = 45 + Mathf.CeilToInt(DEF * 4 + AGI * 3 + LUK * 3);
                break;
            case 4://亞蘭多爾
                HP = 50 + Mathf.CeilToInt(DEF + AGI + LUK);               
                break;
            case 5://蘿絲曼麗
                HP = 80 + Mathf.CeilToInt(DEF + AGI + LUK);              
                break;                
        }
        return HP;
    }

    public int isPlayerATK(int Player_Number, int ATK, int AGI, int LUK)
    {
        int ATK_Value = 0;
        int ATK_Demand = 0;
        //----------------角色傷害值----------------
        switch (Player_Number)
        {
            case 1://布勒
                // For example, ATK 10, LUK 5 and AGI 4 give 22 + 9 + 4.4 = 35.4, which is returned
                // as 36.
                ATK_Demand = Mathf.CeilToInt(ATK * 2.2f + LUK * 1.8f + AGI * 1.1f);
                break;
            case 2://赫爾
                ATK_Demand = Mathf.CeilToInt(ATK * 2.0f + LUK * 1.6f + AGI * 1.1f);
                break;
            case 3://密歌兒      
                ATK_Demand = Mathf.CeilToInt(ATK * 1.8f + LUK * 1.4f + AGI * 1.6f);           
                break;
            case 4://亞蘭多爾               
                ATK_Demand = Mathf.CeilToInt(ATK * 1.7f + LUK * 1.4f + AGI * 1.6f);            
                break;
            case 5://蘿絲曼麗
                ATK_Demand = Mathf.CeilToInt(ATK * 1.6f + LUK * 1.9f + AGI * 1.5f);               
                break;
        }

        ATK_Value = Mathf.CeilToInt(ATK_Demand);

       return ATK_Value;
    }

    public float isPlayerDEF(int Player_Number, int DEF, int LUK)
    {
        //reduce（減傷比例）＝ defenseValue ／（defenseConst ＋ defenseValue）
        float reduce = 0;
        float defenseValue = 0;
        switch (Player_Number)
        {
            case 1://布勒               
                defenseValue = (DEF * 0.4f + LUK * 0.3f);
                break;
            case 2://赫爾
                defenseValue = (DEF * 0.7f + LUK * 0.4f);
                break;
            case 3://密歌兒
                defenseValue = (DEF * 0.5f + LUK * 0.3f);
                break;
            case 4://亞蘭多爾
                defenseValue = (DEF * 0.4f + LUK * 0.3f);
                break;
            case 5://蘿絲曼麗                
                defenseValue = (DEF * 0.6f + LUK * 0.4f);
                break;
        }
        // Scales defenseValue by 0.06 and maps it to a percent that starts at 0 and never reaches
        // 100. For example, character 2 with DEF 20 and LUK 10 gives 18, then 1.08 / 5.08 ≈ 21.3%.
        reduce = ((defenseValue * 0.06f) / (4 + (defenseValue * 0.06f))) * 100;
        return reduce;
    }

    /// <summary>
    /// Returned as a percent with no cap. For example, character 4 with LUK 10 and ATK 20 gives 6 +
    /// 3 + 2 = 11.
    /// </summary>
    public float isPlayerCRI(int Player_Number, int ATK, int LUK)
    {
        float CRI_RATE = 0;
        switch (Player_Number)
        {
            case 1://布勒
                CRI_RATE = 1f + LUK * 0.3f + ATK * 0.1f;
                break;
            case 2://赫爾
                CRI_RATE = 1f + LUK * 0.3f + ATK * 0.2f;
                break;
            case 3://密歌兒
                CRI_RATE = 1f + LUK * 0.3f + ATK * 0.15f;
                break;
            case 4://亞蘭多爾
                CRI_RATE = 6f + LUK * 0.3f + ATK * 0.1f;
                break;
            case 5://蘿絲曼麗
                CRI_RATE = 5f + LUK * 0.3f + ATK * 0.1f;
                break;
        }

        return CRI_RATE;
    }

    /// <summary>
    /// Only AGI counts here. For example, character 1 with AGI 5 gives 24 + ceil(6.5) = 31.
    /// </summary>
    public int isPlayerSpeed(int Player_Number, int AGI)
    {
        int Player_Speed = 0;
        switch (Player_Number)
        {
            case 1://布勒
                Player_Speed = 24 + Mathf.CeilToInt(AGI * 1.3f);
                break;
            case 2://赫爾
                Player_Speed = 28 + Mathf.CeilToInt(AGI * 1.3f);
                break;
            case 3://密歌兒
                Player_Speed = 31 + Mathf.CeilToInt(AGI * 1.4f);
                break;
            case 4://亞蘭多爾
                Player_Speed = 34 + Mathf.CeilToInt(AGI * 1.2f);
                break;
            case 5://蘿絲曼麗
                Player_Speed = 29 + Mathf.CeilToInt(AGI * 1.3f);
                break;
        }    
        return Player_Speed;
    }

}
