using System;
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
    protected static void Enter(int difficulty = 1)
    {
        Home();
        PlayerPrefs.SetInt("DifficultLV", difficulty);
        Engine.LoadScene("01");
        Engine.Run(3f);
    }

    protected static T Get<T>(string name)
    {
        GameObject g = GameObject.Find(name);
        Assert.True(g != null, "no active object " + name);
        return g.GetComponent<T>();
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }
}
