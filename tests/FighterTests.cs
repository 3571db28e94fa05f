/*
 * Runs every hero's attack and skills and every normal monster's and boss's turns through long
 * fights in which neither side can fall. Keep is polled by Until. On each poll it pins both sides'
 * HP, sets the monster's speed and answers any open quiz with the right code. Normal monsters are
 * forced by cutting MonsterDistribution down to one prefab. Bosses are chosen through Lv and,
 * above 130, through a random seed.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Every hero's attacks and every monster's and boss's turns run without an exception.</summary>
public class FighterTests : Battle
{
    /// <summary>
    /// Normal monsters 1 to 17 without 4; monster 17 comes from Monster_017 and is started with
    /// Battel_Go(2).
    /// </summary>
    public static IEnumerable<object[]> Normal() { return new[] { 1, 2, 3, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 }.Select(n => new object[] { n }); }
    /// <summary>
    /// Range(101, 33) yields 101 to 133, and dropping 130 leaves 32 bosses.
    /// </summary>
    public static IEnumerable<object[]> Bosses() { return Enumerable.Range(101, 33).Where(n => n != 130).Select(n => new object[] { n }); }

    [Fact]
    public void EveryHeroUsesItsAttackAndThreeSkills()
    {
        Enter();
        PlayerPrefs.SetInt("ADWatch", 35);
        Click("GameControl", "Battel_Go", "0");
        HashSet<string> done = new HashSet<string>();
        int turns = 0;
        Keep(() =>
        {
            if (BT.Option_1.activeSelf && BT.GameOver)
            {
                int hero = BT.m_Player.isFight_Hero.Number_Player;
                // Turns cycle in fives. Turns 0 to 3 use select indices 0 to 3 of the current
                // hero, and turn 4 switches to Change_Btn hero % 5. That makes 20 "hero.index"
                // keys once 5 heroes have each used 4 actions.
                if (turns % 5 == 4)
                {
                    Click("Option_1_Change");
                    Click("Change_Btn" + hero % 5);
                }
                else
                {
                    Click("Option_1_Skill");
                    Click("GameControl", "Option_2_Select", "" + turns % 5);
                    done.Add(hero + "." + turns % 5);
                }
                turns++;
            }
            // The loop stops only after all 20 pairs are done and the player's options are shown
            // again.
            return done.Count == 20 && BT.Option_1.activeSelf;
        }, 10, 600);
        Assert.Equal(20, done.Count);
    }

    [Theory]
    [MemberData(nameof(Normal))]
    public void NormalMonsterActs(int number)
    {
        Enter();
        isMonsterDistribution distribution = BT.MonsterDistribution;
        Monster prefab = number == 17 ? distribution.Monster_017 : distribution.Normal_Monster.First(m => m.Number_Monster == number);
        // A one-element array leaves that prefab as the only normal monster the fight can spawn.
        distribution.Normal_Monster = new[] { prefab };
        // Lv is set to the prefab's m_Appear, but never below 1, so the range checked in
        // BattleTests admits the monster.
        PlayerPrefs.SetInt("Lv", Mathf.Max(1, prefab.m_Appear));
        Get<GameControl>("GameControl").Battel_Go(number == 17 ? 2 : 0);
        MonsterActs(number);
    }

    [Theory]
    [MemberData(nameof(Bosses))]
    public void BossActs(int number)
    {
        Enter();
        PlayerPrefs.SetInt("Star", 3);
        // Bosses up to 133 other than 130 use Lv number - 100 (for example 112 gives Lv 12);
        // bosses 131 to 133 use Lv 30.
        PlayerPrefs.SetInt("Lv", number > 130 ? 30 : number - 100);
        int seed = 0;
        while (number > 130 && Roll(seed) != number - 130) seed++;
        UnityEngine.Random.InitState(seed);
        Get<GameControl>("GameControl").Battel_Go(1);
        MonsterActs(number);
    }

    static int Roll(int seed)
    {
        UnityEngine.Random.InitState(seed);
        return UnityEngine.Random.Range(1, 4);
    }

    /// <summary>Normal attacks from the party while the monster takes a dozen turns.</summary>
    static void MonsterActs(int number)
    {
        // GameOver must clear before the monster is read.
        Assert.True(Until(() => !BT.GameOver));
        Assert.Equal(number, BT.m_Monster.Number_Monster);
        string monster = BT.m_Monster.Name_Monster;
        int monsterTurns = 0;
        Keep(() =>
        {
            if (BT.Option_1.activeSelf && BT.GameOver)
            {
                Click("Option_1_Skill");
                Click("Attack_Btn");
            }
            if (BT.m_BattelNote.Battel_Diary[0].text.StartsWith(monster))
            {
                monsterTurns++;
                // Clearing the line after counting stops one monster action from being counted on
                // several polls.
                BT.m_BattelNote.Battel_Diary[0].text = "";
            }
            return monsterTurns >= 12;
        }, 100, 400);
        Assert.True(monsterTurns >= 12, "monster turns " + monsterTurns);
    }

    /// <summary>Runs the battle, with neither side able to fall, until done or out of time.</summary>
    static void Keep(System.Func<bool> done, int monsterSpeed, float seconds)
    {
        Until(() =>
        {
            BT.m_Player.HP = 99999;
            BT.m_Player.MaxHP = 99999;
            // Only raises monster HP that has fallen below 1000, so damage stays visible while the
            // fight cannot end.
            BT.m_Monster.HP = Mathf.Max(BT.m_Monster.HP, 1000);
            BT.m_Monster.MaxHP = 99999;
            BT.m_Monster.Speed = monsterSpeed;
            _08_Topic topic = BT.Topic;
            // Clicks the answer named by isCode, which is the right one, whenever a started quiz
            // is shown.
            if (topic.gameObject.activeSelf && topic.isStart) Click("Answer" + topic.isCode);
            return done();
        }, seconds);
    }
}
