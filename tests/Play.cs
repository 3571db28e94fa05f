using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, from empty prefs, and fails a test whose run threw in a
/// game callback.
/// </summary>
public abstract class Play : IDisposable
{
    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
        // A fresh launch: the shop's static store references start empty.
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }

    /// <summary>The title screen: the first run seeds the save.</summary>
    protected static void Home()
    {
        Engine.LoadScene("Home");
        Engine.Run(3f);
    }

    /// <summary>A seeded save at the given difficulty, then scene "01" until the party stands ready.</summary>
    protected static void Enter(int difficulty = 1, float seconds = 3f)
    {
        Home();
        PlayerPrefs.SetInt("DifficultLV", difficulty);
        Engine.LoadScene("01");
        Engine.Run(seconds);
    }

    protected static T Get<T>(string name)
    {
        GameObject g = GameObject.Find(name);
        Assert.True(g != null, "no active object " + name);
        return g.GetComponent<T>();
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>A player's click as the start takes it: a button by name, or the button that carries a handler.</summary>
    protected static void Click(params string[] words)
    {
        Assert.Equal("ok", Program.Command(new[] { "click" }.Concat(words).ToArray()));
    }
}

/// <summary>What a player does in a battle, step by step through the game's own objects.</summary>
public abstract class Battle : Play
{
    protected static _07_BattelControl BT { get { return Get<_07_BattelControl>("GameControl"); } }

    /// <summary>Waits, at most the given seconds, until the condition holds.</summary>
    protected static bool Until(System.Func<bool> done, float seconds = 60f)
    {
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            if (done()) return true;
            Engine.Step();
        }
        return done();
    }

    /// <summary>Waits for the player's turn menu; false if the battle ended first.</summary>
    protected static bool Turn()
    {
        _07_BattelControl bt = BT;
        Assert.True(Until(() => bt.Option_1.activeSelf && bt.GameOver || bt.Win_Obj.activeSelf || bt.Lose_Declaration.activeSelf), "no turn came");
        return !bt.Win_Obj.activeSelf && !bt.Lose_Declaration.activeSelf;
    }

    /// <summary>Answers the open question by a click on the right or a wrong button.</summary>
    protected static void Answer(bool right)
    {
        _08_Topic topic = BT.Topic;
        Assert.True(Until(() => topic.isStart, 10f), "no question came");
        Click("Answer" + (right ? topic.isCode : (topic.isCode + 1) % 2));
    }

    /// <summary>Passes every turn with an elixir on one HP until the party falls.</summary>
    protected static void Lose()
    {
        Assert.True(Until(() =>
        {
            if (BT.Option_1.activeSelf && BT.GameOver)
            {
                BT.m_Player.HP = 1;
                Click("Option_1_Item");
                Click("Drink_8");
            }
            return BT.Lose_Declaration.activeSelf;
        }, 120f));
    }

    /// <summary>Fights with normal attacks until the battle is over; true for a win.</summary>
    protected static bool FightToTheEnd()
    {
        while (Turn())
        {
            Click("Option_1_Skill");
            Click("Attack_Btn");
        }
        return BT.Win_Obj.activeSelf;
    }
}

public static class Rolls
{
    /// <summary>A seed whose first Random.Range(min, max) satisfies the wish.</summary>
    public static int Seed(int min, int max, System.Func<int, bool> wish)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            if (wish(UnityEngine.Random.Range(min, max))) return seed;
        }
    }
}
