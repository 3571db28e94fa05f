/*
 * Checks the Home scene. The tests cover first-run seeding of the save and the difficulty picker,
 * including its Ex level, which opens over time. They also cover the loading bar that moves into
 * scene "01". Home() loads the scene.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class HomeTests : Play
{
    [Fact]
    public void FirstRunSeedsTheSaveOnceAndShowsThePicker()
    {
        Home();
        // A first run seeds Gold 1000, BossHP 100 and FristPlay 1, and shows the picker in place
        // of Start_Btn.
        Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(100, PlayerPrefs.GetInt("BossHP"));
        Assert.Equal(1, PlayerPrefs.GetInt("FristPlay"));
        Assert.True(GameObject.Find("Difficult") != null);
        Assert.True(GameObject.Find("Start_Btn") == null);
        SpriteRenderer[] maps = Get<_Home_MapMve>("Home").m_Man;
        // One map sprite must be fully opaque and three fully transparent.
        Assert.Equal(1, System.Array.FindAll(maps, m => m.color.a == 1f).Length);
        Assert.Equal(3, System.Array.FindAll(maps, m => m.color.a == 0f).Length);

        PlayerPrefs.SetInt("Gold", 5);
        PlayerPrefs.SetInt("DifficultLV", 3);
        Home();
        // The second Home() must keep the Gold of 5, so the seeding happens only once.
        Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
        Assert.True(GameObject.Find("Difficult") == null);
        // A saved DifficultLV of 3 skips the picker and shows this label.
        Assert.Equal("噩夢模式", Get<_Home_MapMve>("Home").Diff_Text.text);
        Assert.True(GameObject.Find("Start_Btn") != null);
    }

    [Fact]
    public void PickedDifficultyIsSavedAndExOpensAfterAMinute()
    {
        Home();
        _999_Difficult picker = Get<_999_Difficult>("Difficult");
        Click("Difficult", "Checkthis", "2");
        // Checkthis "2" activates isLv[1], so level n maps to index n - 1.
        Assert.True(picker.isLv[1].gameObject.activeSelf);
        Assert.False(picker.isLv[0].gameObject.activeSelf);
        // isTheLV saves the picked level and brings up Start_Btn.
        Click("Difficult", "isTheLV");
        Assert.Equal(2, PlayerPrefs.GetInt("DifficultLV"));
        Assert.True(GameObject.Find("Start_Btn") != null);

        Engine.LoadScene("Home");
        PlayerPrefs.SetInt("DifficultLV", 0);
        Wait(3f);
        // Three seconds after the reload the Ex button is still locked.
        Assert.Equal("Ex_Btn cannot be clicked", Program.Command(new[] { "click", "Difficult", "Checkthis", "3" }));
        Wait(59.5f);
        // Another 59.5 seconds, 62.5 in total, unlock it, and picking 3 activates isLv[2].
        Click("Difficult", "Checkthis", "3");
        Assert.True(Get<_999_Difficult>("Difficult").isLv[2].gameObject.activeSelf);
    }

    [Fact]
    public void HomeLoadingEntersSceneOneWithGoldAndFloor()
    {
        Home();
        Click("Easy_Btn");
        Click("CheckOver");
        _Home_MapMve home = Get<_Home_MapMve>("Home");
        Click("Home", "Home_Loading");
        Wait(0.52f);
        // At 0.52 seconds the scene is still Home, with the loading panel up and more than a tenth
        // of the bar filled.
        Assert.Equal("Home", Engine.Scene);
        Assert.True(home.Loading_Obj.activeSelf);
        Assert.StartsWith("Loading", home.Loading_Text.text);
        Assert.True(home.Loading_img.fillAmount > 0.1f);
        Wait(1f);
        // At about 1.52 seconds scene "01" is active and shows the seeded 1000 gold and floor 1.
        Assert.Equal("01", Engine.Scene);
        GameControl control = Get<GameControl>("GameControl");
        Assert.Equal("1000", control.Gold_Text.text);
        Assert.Equal("第 1 層", control.LV_Text.text);
    }
}
