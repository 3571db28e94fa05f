/*
 * Picks a random index into Normal_Monster from the monsters whose appearance range covers the
 * given floor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 依照關卡層數分配出場的普通魔物。
/// </summary>
public class isMonsterDistribution : MonoBehaviour
{
    [Header("【普通魔物】")]
    public Monster[] Normal_Monster;
    [Header("【練習模式的魔物】")]
    public Monster Monster_017;

    //在這一層出現的魔物中隨機挑一隻(m_Appear 層開始出現，m_NoAppear 層絕跡)
    public int Call_Normal_Monster(int lv)
    {
        List<int> Appear = new List<int>();
        for (int i = 0; i < Normal_Monster.Length; i++)
        {
            if (Normal_Monster[i].m_Appear <= lv && lv < Normal_Monster[i].m_NoAppear)
            {
                Appear.Add(i);
            }
        }
        // A floor qualifies from m_Appear up to but not including m_NoAppear, so 3 and 6 give
        // floors 3, 4 and 5; if nothing qualifies, Appear is empty and indexing it throws.
        return Appear[Random.Range(0, Appear.Count)];
    }
}
