/*
 * Checks battle rules by playing fights through the Battle base's helpers (Enter, Click, Turn,
 * Answer, Lose, FightToTheEnd, Wait, Until) and reading PlayerPrefs, battle fields and UI text.
 * Tests set PlayerPrefs such as Star, Lv, BossHP, talents and ADWatch before a fight to reach a
 * case. During a fight they set HP, Speed, Poison or Silence so that the outcome comes quickly.
 * Random outcomes are fixed by seeding UnityEngine.Random from Rolls.Seed with a predicate on the
 * roll. Until bodies also act, clicking or resetting HP, so they run repeatedly until their
 * condition holds or the time runs out. HeroSpeedTests checks that a swapped-in hero's Speed
 * follows its own base speed.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class BattleRuleTests : Battle
{
    static GameControl Control { get { return Get<GameControl>("GameControl"); } }

    /// <summary>Starts a battle and swaps to the given hero (0-4), as a player would.</summary>
    static void Fight(int mode, int hero)
    {
        Click("GameControl", "Battel_Go", "" + mode);
        Assert.True(Turn());
        // Number_Player counts from 1, so hero index 2 is number 3; the fighting hero's swap
        // button is disabled, so no swap is tried when that hero is already out.
        if (BT.m_Player.isFight_Hero.Number_Player == hero + 1) return;
        Click("Option_1_Change");
        Click("Change_Btn" + hero);
        Assert.True(Turn());
        Assert.Equal(hero + 1, BT.m_Player.isFight_Hero.Number_Player);
    }

    [Fact]
    public void BossNeedsThreeStarsAndComesFromTheFloor()
    {
        Enter();
        // With no stars the boss fight is refused: NotQualified shows and no monster is created.
        Control.Battel_Go(1);
        Assert.True(Control.m_StarLv.NotQualified.activeSelf);
        Assert.True(BT.m_Monster == null);

        PlayerPrefs.SetInt("Star", 3);
        PlayerPrefs.SetInt("Lv", 7);
        Control.Battel_Go(1);
        // At floor 7 the boss is number 107, which is 100 plus the floor.
        Assert.Equal(107, BT.m_Monster.Number_Monster);
        Assert.Equal(GameControl.MonsterType.Boss, Control.isMonsterType);
        Assert.False(Control.m_StarLv.NotQualified.activeSelf);
    }

    [Fact]
    public void BossWinBelowTheTopFloorLevelsUpAndClearsStars()
    {
        Enter();
        PlayerPrefs.SetInt("Star", 3);
        PlayerPrefs.SetInt("Lv", 4);
        PlayerPrefs.SetInt("BossHP", 60);
        Control.Battel_Go(1);
        Assert.True(Turn());
        // BossHP 60 starts the boss at 60% of MaxHP rounded up; for example, MaxHP 255 gives 153.
        Assert.Equal(Mathf.CeilToInt(BT.m_Monster.MaxHP * 0.6f), BT.m_Monster.HP);
        BT.m_Monster.HP = 1;
        Assert.True(FightToTheEnd());
        isSettlement settlement = BT.Win_Obj.GetComponent<isSettlement>();
        Assert.True(Until(() => settlement.LvUp_Obj.gameObject.activeSelf, 20f));
        // Beating the floor-4 boss raises Lv to 5 and clears the stars; once the video offer is
        // declined, BossHP is back to 100.
        Assert.Equal(5, PlayerPrefs.GetInt("Lv"));
        Assert.Equal(0, PlayerPrefs.GetInt("Star"));
        Assert.Equal("第 4 層 → 第 5 層", settlement.LvUp_Obj.LvText.text);
        Assert.True(Until(() => settlement.AD_Obj.activeSelf, 5f));
        Click("AD_Decline");
        Wait(2f);
        Assert.False(settlement.LvUp_Obj.gameObject.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("BossHP"));
    }

    [Fact]
    public void TopFloorBossWinKeepsTheFloorAndStarsStopAtThree()
    {
        Enter();
        PlayerPrefs.SetInt("Star", 3);
        PlayerPrefs.SetInt("Lv", 30);
        Control.Battel_Go(1);
        // At the top floor the boss number is above 100 plus the floor.
        Assert.True(BT.m_Monster.Number_Monster > 130);
        Assert.True(Turn());
        BT.m_Monster.HP = 1;
        Assert.True(FightToTheEnd());
        Wait(10f);
        Assert.Equal(30, PlayerPrefs.GetInt("Lv"));
        Assert.Equal(3, PlayerPrefs.GetInt("Star"));
        BT.Exit_Battel(true);
        Wait(3f);

        // The second win comes from Battel_Monster, and Star still reads 3, so stars do not pass
        // three.
        Click("Battel_Monster");
        Assert.True(Turn());
        BT.m_Monster.HP = 1;
        Assert.True(FightToTheEnd());
        Wait(10f);
        Assert.Equal(3, PlayerPrefs.GetInt("Star"));
    }

    [Theory]
    [InlineData(5, 30, 50)]
    [InlineData(5, 80, 80)]
    [InlineData(30, 80, 100)]
    public void BossLossKeepsItsHpBetweenHalfAndFull(int floor, int percentLeft, int kept)
    {
        Enter();
        PlayerPrefs.SetInt("Star", 3);
        PlayerPrefs.SetInt("Lv", floor);
        Control.Battel_Go(1);
        Assert.True(Turn());
        // One below the rounded-up share leaves the boss just under percentLeft; for example,
        // MaxHP 200 at 30% leaves 59. Floor 5 then keeps 50 for 30% and 80 for 80%, while floor 30
        // keeps 100.
        BT.m_Monster.HP = Mathf.CeilToInt(BT.m_Monster.MaxHP * percentLeft / 100f) - 1;
        Lose();
        Click("Lose_Exit");
        Wait(2f);
        Assert.Equal(kept, PlayerPrefs.GetInt("BossHP"));
        // The kept share is shown with a percent sign in BossHP_Lave.
        Assert.Equal(kept + "%", Control.m_StarLv.BossHP_Lave.text);
    }

    [Fact]
    public void LossGreysTheScreenAndStillCountsCorrectAnswers()
    {
        Enter();
        PlayerPrefs.SetInt("Correct", 4);
        Fight(0, 2);
        // 5000 HP keeps the monster alive through the skill, so the fight can still be lost.
        BT.m_Monster.HP = 5000;
        Click("Option_1_Skill");
        Click("Skill_Btn1");
        Answer(true);
        Answer(true);
        Answer(false);
        Lose();
        Assert.Equal(1f, BT.GrayChange.grayScaleAmount);
        // The two right answers are reported and added to the stored Correct, so 4 becomes 6.
        Assert.Equal("3.本次戰鬥共答對 2 題！", BT.Lose_Correct.text);
        Assert.Equal(6, PlayerPrefs.GetInt("Correct"));
        int shown = GoogleMobileAds.Api.InterstitialAd.shows;
        Click("Lose_Exit");
        // Leaving the loss clears the grey, shows one interstitial and brings Option_Way back.
        Wait(2f);
        Assert.Equal(0f, BT.GrayChange.grayScaleAmount);
        Assert.Equal(shown + 1, GoogleMobileAds.Api.InterstitialAd.shows);
        Assert.True(BT.Option_Way.activeSelf);
    }

    [Fact]
    public void DamageBonusAddsTalentsRangeAndDragonFire()
    {
        Enter();
        PlayerPrefs.SetInt("Talent4_Lv", 5);
        PlayerPrefs.SetInt("Talent8_Lv", 3);
        Fight(0, 0);
        BT.m_Monster.HP = 5000;
        Control.MapControl.Map_Re(1);
        // The bonus of 30 + 6 counts only when DistanceAdvantage holds for the map just set, so it
        // is read after Map_Re.
        int range = BT.DistanceAdvantage ? 30 + 6 : 0;
        Click("Option_1_Skill");
        Click("Skill_Btn1");
        // With these talents the charge is 25 + 5 plus the range bonus, which gives 66 with the
        // advantage and 30 without.
        Assert.Equal(25 + 5 + range, BT.Topic.Scoreboard.New_Atk);
        Answer(true);
        Answer(true);
        Answer(true);

        Assert.True(Turn());
        Control.MapControl.Map_Re(3);
        BT.m_Player.Dragon_Fire = 2;
        PlayerPrefs.SetInt("Talent4_Lv", 10);
        range = BT.DistanceAdvantage ? 30 + 6 : 0;
        Click("Option_1_Skill");
        Click("Skill_Btn0");
        // Raising Talent4_Lv to 10 mid-fight and adding Dragon_Fire 2 gives 25 + 15 + range + 30 +
        // 50, which is 156 with the advantage, so the talent level is read when the skill is
        // chosen.
        Assert.Equal(25 + 15 + range + 30 + 50, BT.Topic.Scoreboard.New_Atk);
    }

    [Fact]
    public void QuickAnswersWeighMoreThanLateOnes()
    {
        Enter();
        Fight(0, 0);
        BT.m_Monster.HP = 5000;
        Control.MapControl.Map_Re(1);
        Click("Option_1_Skill");
        Click("Skill_Btn1");
        _11_Scoreboard board = BT.Topic.Scoreboard;
        int charge = board.New_Atk;
        Answer(true);
        // A quick right answer adds 15 and a wrong one takes away 11; for example, a charge of 30
        // goes to 45 and then 34.
        Assert.Equal(charge + 15, board.New_Atk);
        Answer(false);
        Assert.Equal(charge + 15 - 11, board.New_Atk);
        Assert.True(Until(() => BT.Topic.isStart, 10f));
        // After waiting 16 s into the next question, a right answer adds only 5, so 34 becomes 39.
        Wait(16f);
        Answer(true);
        Assert.Equal(charge + 15 - 11 + 5, board.New_Atk);
        Assert.True(Until(() => !BT.Topic.gameObject.activeSelf, 10f));
        Assert.Equal(2, board.Correct_Answer);
        Assert.Equal(1, board.Wrong_Answer);
    }

    [Fact]
    public void EscapeDependsOnTheFirstTalentAndAlwaysWorksInPractice()
    {
        Enter();
        PlayerPrefs.SetInt("Talent1_Lv", 1);
        Click("Battel_Monster");
        Assert.True(Turn());
        // With Talent1_Lv 1, a seeded roll of 27 or more fails the escape, and a roll below 27
        // succeeds.
        UnityEngine.Random.InitState(Rolls.Seed(1, 100, roll => roll >= 27));
        Click("Option_1_Escape");
        Wait(2f);
        Assert.Equal("逃跑失敗了！", BT.m_BattelNote.Battel_Diary[0].text);
        Assert.True(BT.m_Monster != null);

        Assert.True(Turn());
        UnityEngine.Random.InitState(Rolls.Seed(1, 100, roll => roll < 27));
        Click("Option_1_Escape");
        Wait(3f);
        Assert.True(BT.m_Monster == null);
        Assert.True(BT.Option_Way.activeSelf);

        Click("Battel_Practice");
        // The practice fight meets monster 17 as the Exercise type.
        Assert.Equal(17, BT.m_Monster.Number_Monster);
        Assert.Equal(GameControl.MonsterType.Exercise, Control.isMonsterType);
        Assert.True(Turn());
        // Its poison tick at the end of its turn leaves the unkillable monster at 1 HP.
        BT.m_Monster.HP = 1;
        BT.m_Monster.Poison = 1;
        Assert.True(Until(() =>
        {
            // Drink_4 heals and passes the turn, as PotionsHealAndPassTheTurn checks, so the
            // player's turn goes by without hitting the monster.
            if (BT.Option_1.activeSelf && BT.GameOver) { Click("Option_1_Item"); Click("Drink_4"); }
            return BT.m_Monster.Poison == 0;
        }));
        Assert.Equal(1, BT.m_Monster.HP);
        Assert.True(Turn());
        // Even a roll of 99 escapes from the practice fight.
        UnityEngine.Random.InitState(Rolls.Seed(1, 100, roll => roll == 99));
        Click("Option_1_Escape");
        Wait(2f);
        Assert.True(BT.m_Monster == null);
    }

    [Theory]
    [InlineData(24, 124)]
    [InlineData(30, 131)]
    public void BeeQueenHoneyHealsWhatItsLogSays(int floor, int boss)
    {
        Enter();
        PlayerPrefs.SetInt("Star", 3);
        PlayerPrefs.SetInt("Lv", floor);
        // Top-floor boss numbers here are 130 plus a roll from 1 to 4, so the predicate chooses
        // the seed that gives 131; below floor 30 any roll passes.
        UnityEngine.Random.InitState(Rolls.Seed(1, 4, roll => floor < 30 || 130 + roll == boss));
        Control.Battel_Go(1);
        Assert.Equal(boss, BT.m_Monster.Number_Monster);
        int pinned = 0;
        Assert.True(Until(() =>
        {
            // The player is kept alive and the monster made fast; on each player turn the monster
            // is set to half its MaxHP and a potion passes the turn, so the heal the monster logs
            // is its last HP change.
            BT.m_Player.HP = 9999;
            BT.m_Monster.Speed = 100;
            if (BT.Option_1.activeSelf && BT.GameOver)
            {
                pinned = BT.m_Monster.HP = (int)BT.m_Monster.MaxHP / 2;
                Click("Option_1_Item");
                Click("Drink_4");
            }
            return BT.m_BattelNote.Battel_Diary[0].text.Contains("蜂王蜜");
        }, 120f));
        // The regex takes the healed amount, the red number after 恢復, and the monster's HP must be
        // the pinned half plus that amount.
        string logged = System.Text.RegularExpressions.Regex.Match(BT.m_BattelNote.Battel_Diary[0].text, @"恢復<color=#FF0000FF>(\d+)<").Groups[1].Value;
        Assert.Equal(pinned + int.Parse(logged), BT.m_Monster.HP);
    }

    [Fact]
    public void SwapToHeroesFourAndFiveNeedsThirtyFiveVideos()
    {
        Enter();
        Click("Battel_Monster");
        Assert.True(Turn());
        Click("Option_1_Change");
        // Buttons 3 and 4 are heroes 4 and 5 and stay locked below 35 watched videos; the fighting
        // hero's button, its number minus 1, is disabled too.
        Assert.False(BT.m_Player.Change_Btn[3].interactable);
        Assert.False(BT.m_Player.Change_Btn[4].interactable);
        int fighting = BT.m_Player.isFight_Hero.Number_Player;
        Assert.False(BT.m_Player.Change_Btn[fighting - 1].interactable);
        Click("Option_4_Back");

        // With ADWatch at 35, buttons 3 and 4 are unlocked the next time the swap menu opens.
        PlayerPrefs.SetInt("ADWatch", 35);
        Click("Option_1_Change");
        Assert.True(BT.m_Player.Change_Btn[4].interactable);
        Click("Change_Btn4");
        Assert.True(Turn());
        Assert.Equal(5, BT.m_Player.isFight_Hero.Number_Player);
        Assert.Equal("舞雪姬", BT.PlayerName.text);
        Assert.Equal("上吧<color=#314FDFFF>舞雪姬</color>，就決定是妳了！", BT.m_BattelNote.Battel_Diary[0].text);
    }

    [Fact]
    public void SkillMenuNamesTheHerosSkillsAndSilenceLocksThem()
    {
        Enter();
        Fight(0, 1);
        Click("Option_1_Skill");
        isSkill_Selection menu = BT.Option_2.GetComponent<isSkill_Selection>();
        Assert.Equal(new[] { "狂暴之心", "狂擊之劍", "狂怒之焰" }, new[] { menu.Skill_Name[0].text, menu.Skill_Name[1].text, menu.Skill_Name[2].text });
        Assert.True(menu.Skill_Btn[2].interactable);
        Click("Option_2_Back");
        // Silence disables the skill buttons, but the menu still opens.
        BT.m_Player.Silence = 1;
        Click("Option_1_Skill");
        Assert.False(menu.Skill_Btn[0].interactable);
        Assert.True(BT.Option_2.activeSelf);
    }

    [Theory]
    [InlineData(4, "200%")]
    [InlineData(5, "170%")]
    [InlineData(6, "150%")]
    [InlineData(10, "200%")]
    public void PotionsHealAndPassTheTurn(int item, string speed)
    {
        Enter();
        Click("Battel_Monster");
        Assert.True(Turn());
        BT.m_Player.HP = 10;
        // Silence and poison are set so the checks can tell the items apart: only item 10 clears
        // poison and hides P_Buff_Img[2].
        BT.m_Player.Silence = 3;
        BT.m_Player.Poison = 3;
        Click("Option_1_Item");
        Click("Drink_" + item);
        Wait(3.5f);
        Assert.True(BT.m_Player.HP > 10);
        Assert.StartsWith("使用<color=#314FDFFF>", BT.m_BattelNote.Battel_Diary[0].text);
        Assert.Equal(item == 10 ? 0 : 3, BT.m_Player.Poison);
        Assert.Equal(item == 10, !BT.P_Buff_Img[2].activeSelf);
        // Each item leaves its own speed text; for example, item 5 gives 170%.
        Assert.Equal(speed, BT.Speed_Effectiveness.text);
    }

    [Fact]
    public void ElixirsGiveDragonFireShieldAndSnakePoison()
    {
        Enter();
        Click("Battel_Monster");
        Assert.True(Turn());
        Click("Option_1_Item");
        // Item 8 gives 5 Dragon_Fire, shown by P_Buff_Img[6]; item 9 below gives 5 GodShield,
        // shown by P_Buff_Img[7].
        Click("Drink_8");
        Wait(3f);
        Assert.Equal(5, BT.m_Player.Dragon_Fire);
        Assert.True(BT.P_Buff_Img[6].activeSelf);

        Assert.True(Turn());
        Click("Option_1_Item");
        Click("Drink_9");
        Wait(3f);
        Assert.Equal(5, BT.m_Player.GodShield);
        Assert.True(BT.P_Buff_Img[7].activeSelf);

        Assert.True(Turn());
        BT.m_Monster.HP = 5000;
        // Drink_11 is used on the monster: its Poison of 2 is gone after the wait and its HP has
        // dropped below 5000.
        BT.m_Monster.Poison = 2;
        Click("Option_1_Item");
        Click("Drink_11");
        Wait(4f);
        Assert.Equal(0, BT.m_Monster.Poison);
        Assert.True(BT.m_Monster.HP < 5000);
        Assert.StartsWith("對敵人使用<color=#314FDFFF>蛇毒藥劑", BT.m_BattelNote.Battel_Diary[0].text);
    }

    [Fact]
    public void MonstersStunSilencePoisonFreezeAndForceASwap()
    {
        Enter();
        HashSet<string> seen = new HashSet<string>();
        isMonsterDistribution distribution = BT.MonsterDistribution;
        Monster[] all = distribution.Normal_Monster;
        foreach (int number in new[] { 7, 9, 11 })
        {
            // Only the tested monster is left in the normal list, and Lv is set to its m_Appear
            // floor, so Battel_Go(0) meets that monster.
            distribution.Normal_Monster = new[] { System.Array.Find(all, m => m.Number_Monster == number) };
            PlayerPrefs.SetInt("Lv", distribution.Normal_Monster[0].m_Appear);
            Control.Battel_Go(0);
            Assert.True(Turn());
            Player hero = BT.m_Player.isFight_Hero;
            // Both sides are held at 9999 HP with a fast monster while the player attacks each
            // turn; effects go into seen across all three monsters, and each Until result is left
            // unchecked.
            Until(() =>
            {
                BT.m_Player.HP = 9999;
                BT.m_Monster.HP = 9999;
                BT.m_Monster.Speed = 100;
                if (BT.P_Stun.activeSelf) seen.Add("stun");
                if (BT.P_Buff_Img[1].activeSelf) seen.Add("silence");
                if (BT.P_Buff_Img[2].activeSelf) seen.Add("poison");
                if (BT.P_Buff_Img[5].activeSelf) seen.Add("freeze");
                if (BT.m_Player.isFight_Hero != hero) seen.Add("swap");
                if (BT.Option_1.activeSelf && BT.GameOver) { Click("Option_1_Skill"); Click("Attack_Btn"); }
                return seen.Count == 5;
            }, 200f);
            BT.Option_1_Select(4);
            // The test waits for the monster to be gone before moving on to the next one.
            Until(() => BT.m_Monster == null, 5f);
        }
        // The SortedSet puts the names in order for the comparison.
        Assert.Equal(new[] { "freeze", "poison", "silence", "stun", "swap" }, new SortedSet<string>(seen));
    }
}

/// <summary>
/// Heroes 4 and 5 need ADWatch at 35 before buttons 3 and 4 can swap them in.
/// </summary>
public class HeroSpeedTests : Battle
{
    [Theory]
    [InlineData(3)]
    [InlineData(4)]
    public void HeroKeepsItsOwnSpeedAfterItsTurn(int hero)
    {
        Enter();
        PlayerPrefs.SetInt("ADWatch", 35);
        Click("Battel_Monster");
        Assert.True(Turn());
        Click("Option_1_Change");
        Click("Change_Btn" + hero);
        Assert.True(Turn());
        Player fighter = BT.m_Player.isFight_Hero;
        // The factor comes from the speed label, so "150%" gives 1.5; with a base speed of 41,
        // Speed must be the ceiling of 61.5, which is 62.
        float factor = int.Parse(BT.Speed_Effectiveness.text.TrimEnd('%')) / 100f;
        Assert.Equal(Mathf.CeilToInt(fighter.Value_Computer.isPlayerSpeed(hero + 1, fighter.Agi) * factor), fighter.Speed);
    }
}
