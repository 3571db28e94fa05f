/*
 * Drives scene "01" fights through the inherited Enter, Click and Turn helpers and checks the game
 * state after each step. Every test starts a normal fight with Battel_Go "0" on GameControl.
 * FighterTests passes 1 for bosses and 2 for monster 17. The tests cover the opening turn, the
 * skill quiz, whose answers move the pending attack up or down, and the payout after a win.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class BattleTests : Battle
{
    [Fact]
    public void NormalBattleReachesThePlayersTurn()
    {
        Enter();
        Click("GameControl", "Battel_Go", "0");
        Assert.True(Turn());
        Monster monster = BT.m_Monster;
        // The monster drawn at level 1 must fall in its appear range, with m_Appear inclusive and
        // m_NoAppear exclusive.
        Assert.True(monster.m_Appear <= 1 && 1 < monster.m_NoAppear);
        Assert.Equal(GameControl.MonsterType.Monster, Get<GameControl>("GameControl").isMonsterType);
        // The player's speed bar must sit at x 140 once the player's turn is reached.
        Assert.Equal(140f, BT.SpeedBar_Player.transform.localPosition.x);
    }

    [Fact]
    public void SkillQuizChargesTheHitAndTheMonsterAnswers()
    {
        Enter();
        Click("GameControl", "Battel_Go", "0");
        Assert.True(Turn());
        // Raising HP to 5000 keeps the monster alive through the charged hit, so the later step
        // can wait for its own turn.
        BT.m_Monster.HP = 5000;
        Click("GameControl", "Option_1_Select", "1");
        Click("GameControl", "Option_2_Select", "2");
        _11_Scoreboard board = BT.Topic.Scoreboard;
        // New_Atk is read before answering so each answer's effect can be measured against it.
        int start = board.New_Atk;
        Answer(true);
        // The short wait lets the scoreboard apply the answer before it is read; a right answer
        // must add at least 5.
        Wait(0.1f);
        Assert.True(board.New_Atk >= start + 5);
        int afterRight = board.New_Atk;
        Answer(false);
        Wait(0.1f);
        // A wrong answer must take at least 5 back off the value reached after the right one.
        Assert.True(board.New_Atk <= afterRight - 5);
        Answer(true);
        Assert.Equal(2, board.Correct_Answer);
        Assert.Equal(1, board.Wrong_Answer);
        int hp = BT.m_Monster.HP;
        // HP is read after the third answer; the charged hit must lower it within 10 seconds.
        Assert.True(Until(() => BT.m_Monster.HP < hp, 10f));
        Transform numbers = BT.GameControl.HP_Pool.HP_pool.transform;
        // At least one active damage number in the HP pool must show text starting with "-".
        Assert.Contains(numbers.Cast<Transform>(), n => n.gameObject.activeSelf && n.GetComponent<_02_Sakura>().HPText.text.StartsWith("-"));
        string monster = BT.m_Monster.Name_Monster;
        Assert.True(Until(() =>
        {
            // Option_1 active together with GameOver set is how these tests detect the player's
            // turn, and they answer it with a plain attack until the newest diary line names the
            // monster.
            if (BT.Option_1.activeSelf && BT.GameOver) { Click("Option_1_Skill"); Click("Attack_Btn"); }
            return BT.m_BattelNote.Battel_Diary[0].text.StartsWith(monster);
        }));
    }

    [Fact]
    public void WinSavesCorrectGoldLootAndStar()
    {
        Enter();
        Click("GameControl", "Battel_Go", "0");
        // Gold is read before the fight so the reward can be checked as an increase.
        int gold = PlayerPrefs.GetInt("Gold");
        Assert.True(FightToTheEnd());
        // The settlement's gold text ends with "枚" once the payout is shown.
        Assert.True(Until(() => BT.Win_Obj.GetComponent<isSettlement>().Gold.text.EndsWith("枚"), 10f));
        Wait(3f);
        // This win must leave Star at 1 and raise the saved gold.
        Assert.Equal(1, PlayerPrefs.GetInt("Star"));
        Assert.True(PlayerPrefs.GetInt("Gold") > gold);
        // The video offer can be declined: the way back keeps the single loot.
        gold = PlayerPrefs.GetInt("Gold");
        Click("AD_Decline");
        Wait(2f);
        Assert.Equal(gold, PlayerPrefs.GetInt("Gold"));
        // ADWatch must stay 0 when the offer is declined, and the fight must end with no monster
        // and the way options shown.
        Assert.Equal(0, PlayerPrefs.GetInt("ADWatch"));
        Assert.True(BT.m_Monster == null);
        Assert.True(BT.Option_Way.activeSelf);
    }
}
