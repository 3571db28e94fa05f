/*
 * Checks that a handler runs only through an active, interactable button that carries it. The
 * local Command returns the program's reply text, so each refusal is matched word for word. The
 * "prefs" dump taken before the refused clicks must equal the dump taken after them, which shows
 * that nothing was saved. The test then uses up the last adventure bag and swaps heroes through an
 * open button.
 */
using UnityEngine;
using Xunit;

/// <summary>The start reaches a handler only through an active, interactable button that carries it.</summary>
public class ButtonTests : Battle
{
    /// <summary>
    /// Passes the words straight to Program.Command and returns its reply, for example "Bag_Open
    /// cannot be clicked" or "no button carries …".
    /// </summary>
    static string Command(params string[] words) { return Program.Command(words); }

    [Fact]
    public void LockedHiddenAndUnwiredClicksChangeNothingAndAnOpenSwapSwaps()
    {
        Enter();
        // Prop_17 is set to 2, one short of the 3 stones that AddBtn0 costs in PageTests, so the
        // stat button is locked.
        PlayerPrefs.SetInt("Prop_17", 2);
        // This snapshot of the save is compared with the one taken after all the refused clicks.
        string save = Command("prefs");
        Click("Page_Btn2");
        Assert.Equal("AddBtn0 cannot be clicked", Command("click", "Value_Page", "UpgradeAbility", "1"));
        Click("Page_Btn3");
        Assert.Equal("Talent3_Upgrade cannot be clicked", Command("click", "Success_Page", "isUpgrade", "3"));
        // No bag item has been picked yet, so Bag_Open is not clickable.
        Assert.Equal("Bag_Open cannot be clicked", Command("click", "Bag_Page", "Open_Bag"));
        Assert.Equal("no button carries Win_Obj WatchAD", Command("click", "Win_Obj", "WatchAD"));
        Assert.Equal("no button carries ManaTime ManaAdd", Command("click", "ManaTime", "ManaAdd"));
        Click("Page_Btn5");
        Wait(0.1f);
        // Clicking forestvip on the shop page must not make BuyNonConsumable reachable by name.
        Click("forestvip");
        Assert.Equal("no button carries Shop_Page BuyNonConsumable forestvip", Command("click", "Shop_Page", "BuyNonConsumable", "forestvip"));
        Assert.Equal(save, Command("prefs"));

        // Using the last adventure bag closes its tooltip, so it cannot be opened twice.
        PlayerPrefs.SetInt("Prop_2", 1);
        Click("Page_Btn4");
        Click("Prop_2");
        Click("Bag_Open");
        // After the single bag is opened, Bag_Open refuses again and Prop_2 reads 0.
        Assert.Equal("Bag_Open cannot be clicked", Command("click", "Bag_Page", "Open_Bag"));
        Assert.Equal(0, PlayerPrefs.GetInt("Prop_2"));

        Click("Page_Btn0");
        Click("Battel_Monster");
        Assert.True(Turn());
        Click("Option_1_Change");
        // In this save, change slot 3 is locked.
        Assert.Equal("Change_Btn3 cannot be clicked", Command("click", "GameControl", "Option_Change", "3"));
        // Option_Change index n selects hero n + 1. Taking the current number modulo 3 always
        // picks a different hero: hero 1 gives index 1 (hero 2), hero 2 gives index 2 (hero 3),
        // and hero 3 gives index 0 (hero 1).
        int other = BT.m_Player.isFight_Hero.Number_Player % 3;
        Click("GameControl", "Option_Change", "" + other);
        Assert.True(Turn());
        Assert.Equal(other + 1, BT.m_Player.isFight_Hero.Number_Player);
    }
}
