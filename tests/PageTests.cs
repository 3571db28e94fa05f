/*
 * Exercises scene "01" outside the fights. The tests cover the first-play intro, page tabs,
 * tooltips, social rewards, guide books, the bag, stat and talent upgrades, the mana timer, stars,
 * the map, the kana pad, audio, the save log and visual helpers. Most tests set PlayerPrefs values
 * first and then read back the saved numbers and the visible text. Control is looked up again on
 * every use, so it still works after a scene reload.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>Scene "01" beside the battles: intro, pages, books, bag, stats, talents, mana and the rest.</summary>
public class PageTests : Battle
{
    /// <summary>
    /// Looking the object up on every access keeps it valid after Engine.LoadScene swaps the scene,
    /// as the music test relies on.
    /// </summary>
    static GameControl Control { get { return Get<GameControl>("GameControl"); } }

    /// <summary>
    /// Press and release are stepped on separate frames, so handlers see a down followed by an up
    /// at (0, 0).
    /// </summary>
    static void PointerClick()
    {
        Engine.SetMouse(0, 0, true);
        Engine.Step();
        Engine.SetMouse(0, 0, false);
        Engine.Step();
    }

    [Fact]
    public void FirstPlayIntroTalksALinePerClickOnlyOnce()
    {
        Enter();
        _100_FristTeacher teacher = Get<_100_FristTeacher>("FristTeacher");
        Assert.StartsWith("歡迎來到試煉森林", teacher.Talk_Text.text);
        PointerClick();
        Assert.StartsWith("從今天開始", teacher.Talk_Text.text);
        // One click shows the second line. Six more, seven in all, finish the intro, remove it and
        // save TeacherPlay as 999.
        for (int i = 0; i < 6; i++) PointerClick();
        Assert.True(GameObject.Find("FristTeacher") == null);
        Assert.Equal(999, PlayerPrefs.GetInt("TeacherPlay"));

        Engine.LoadScene("01");
        Engine.Step();
        // After a reload the intro does not come back.
        Assert.True(GameObject.Find("FristTeacher") == null);
    }

    [Fact]
    public void PagesMenusAndTooltips()
    {
        Enter();
        GameControl control = Control;
        // Opening tab 4 shows page 4, hides page 0 and disables tab 4's own button.
        Click("GameControl", "Pagebtn", "4");
        Assert.True(control.isPage[4].activeSelf);
        Assert.False(control.isPage[0].activeSelf);
        Assert.False(control.isPage_Btn[4].interactable);
        Assert.True(control.isPage_Btn[0].interactable);

        Click("System_Open");
        Assert.True(control.isSystem.activeSelf);
        Click("System_Close");
        Assert.False(control.isSystem.activeSelf);

        control.isCommentary("道具說明", "紅色藥水", "喝", "Material/Prop_4");
        Assert.True(control.Commentary_windows.activeSelf);
        // The article text comes from isCommentary's second argument.
        Assert.Equal("紅色藥水", control.Commentary_Article.text);
        Click("Commentary_Close");
        Assert.False(control.Commentary_windows.activeSelf);

        m_Description tip = Get<m_Description>("Description");
        tip.OnPointerDown(new PointerEventData());
        Assert.True(control.Interpretation_Black.activeSelf);
        Assert.Equal("速度", control.m_Article[0].text);
        Wait(0.5f);
        // After half a second the held tooltip window has moved to y -45; releasing the press
        // hides the overlay again.
        Assert.Equal(-45f, control.Interpretation_windows.transform.localPosition.y, 3);
        tip.OnPointerUp(new PointerEventData());
        Assert.False(control.Interpretation_Black.activeSelf);

        ButtonMove button = Get<ButtonMove>("Press_Button");
        button.OnPointerDown(new PointerEventData());
        Wait(0.2f);
        // The pressed button shrinks to 0.85 scale and returns to 1 after release.
        Assert.Equal(0.85f, button.transform.localScale.x, 3);
        button.OnPointerUp(new PointerEventData());
        Wait(0.2f);
        Assert.Equal(1f, button.transform.localScale.x, 3);

        isBattelNote note = Get<isBattelNote>("BattelNote");
        Click("Note_Close");
        Assert.False(note.gameObject.activeSelf);
        Click("Note_Open");
        Assert.True(note.gameObject.activeSelf);
    }

    [Fact]
    public void GoldDripsEveryThirtySeconds()
    {
        Enter(3);
        PlayerPrefs.SetInt("Lv", 4);
        int gold = PlayerPrefs.GetInt("Gold");
        Wait(25f);
        Assert.Equal(gold, PlayerPrefs.GetInt("Gold"));
        Wait(5f);
        // With Lv 4, nothing is paid after 25 seconds, and 12 gold is added and shown once 30
        // seconds have passed.
        Assert.Equal(gold + 12, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("" + (gold + 12), Control.Gold_Text.text);
        Assert.Equal("第 4 層", Control.LV_Text.text);
    }

    [Fact]
    public void SocialLinksPayOnceAndThank()
    {
        Enter();
        int gold = PlayerPrefs.GetInt("Gold");
        Click("System_Open");
        Click("FB_Btn");
        // The first FB click pays 1000 and opens the thanks panel with its gold image.
        Assert.Equal(gold + 1000, PlayerPrefs.GetInt("Gold"));
        _100_GameIAP thanks = Control.GoToFB;
        Assert.True(thanks.gameObject.activeSelf);
        Assert.True(thanks.Gold_img.activeSelf);
        Click("Thanks_Close");
        Assert.False(thanks.gameObject.activeSelf);
        Click("FB_Btn");
        // A second FB click pays nothing and opens no panel; IG pays its own 1000, giving gold +
        // 2000 in total.
        Assert.Equal(gold + 1000, PlayerPrefs.GetInt("Gold"));
        Assert.False(thanks.gameObject.activeSelf);
        Click("IG_Btn");
        Assert.Equal(gold + 2000, PlayerPrefs.GetInt("Gold"));
        Assert.Equal("" + (gold + 2000), Control.Gold_Text.text);
    }

    [Fact]
    public void GuideBooksTurnAndClose()
    {
        Enter();
        Click("System_Open");
        Click("Book_Btn0");
        TBook_1 book = Get<TBook_1>("TBook_1");
        Assert.False(book.PPP.interactable);
        for (int i = 0; i < 6; i++) Click("TBook_1_NNN");
        // Six next clicks reach the seventh of seven pages, marked by the filled dot, and disable
        // next; after 0.3 seconds the book sits at x -12000.
        Assert.Equal("○○○○○○●", book.OOO.text);
        Assert.False(book.NNN.interactable);
        Wait(0.3f);
        Assert.Equal(-12000f, book.BookObj.transform.localPosition.x);
        Click("TBook_1_PPP");
        // Going back one page enables next again.
        Assert.True(book.NNN.interactable);
        Click("TBook_1_Close");
        Assert.False(book.gameObject.activeSelf);

        Click("Book_Btn1");
        Click("TBook_2_NNN");
        Click("TBook_2_Close");
        Click("Book_Btn2");
        TBook_3 third = Get<TBook_3>("TBook_3");
        for (int i = 0; i < 3; i++) Click("TBook_3_NNN");
        // Book three has four pages, so three next clicks reach the last one.
        Assert.Equal("○○○●", third.OOO.text);
        Assert.False(third.NNN.interactable);
        Click("TBook_3_Close");
        Assert.True(GameObject.Find("TBook_3") == null);
    }

    [Fact]
    public void BagOpensAnAdventureBagAndUsesAManaPotion()
    {
        Enter();
        PlayerPrefs.SetInt("Prop_2", 1);
        PlayerPrefs.SetInt("Prop_7", 1);
        Click("Page_Btn4");
        isBag_Page bag = Get<isBag_Page>("Bag_Page");
        // Slot 0 shows the gold count and slot 1 the owned adventure bag; slot 2 stays hidden.
        Assert.Equal("1000", bag.Prop[0].transform.GetChild(1).GetComponent<Text>().text);
        Assert.True(bag.Prop[1].gameObject.activeSelf);
        Assert.False(bag.Prop[2].gameObject.activeSelf);

        int gold = PlayerPrefs.GetInt("Gold");
        // The snapshot covers Prop_6 to Prop_17, which are indices 0 to 11 of the array.
        int[] before = Enumerable.Range(6, 12).Select(n => PlayerPrefs.GetInt("Prop_" + n)).ToArray();
        Click("Prop_2");
        Assert.True(bag.Bag_Open.activeSelf);
        Assert.True(Control.Commentary_windows.activeSelf);
        Click("Bag_Open");
        Assert.Equal(0, PlayerPrefs.GetInt("Prop_2"));
        int got = PlayerPrefs.GetInt("Gold") - gold;
        // Opening one bag gives between 299 and 999 gold, adds 5 items across Prop_6 to Prop_11
        // and adds 10 across Prop_12 to Prop_17.
        Assert.InRange(got, 299, 999);
        int[] after = Enumerable.Range(6, 12).Select(n => PlayerPrefs.GetInt("Prop_" + n)).ToArray();
        Assert.Equal(5, Enumerable.Range(0, 6).Sum(i => after[i] - before[i]));
        Assert.Equal(10, Enumerable.Range(6, 6).Sum(i => after[i] - before[i]));
        Assert.True(bag.m_BagOpen_Post.gameObject.activeSelf);
        Assert.Equal("獲得 " + got + " 枚金幣", bag.m_BagOpen_Post.Gold_Text.text);
        // With its last bag gone, slot 1 is hidden.
        Assert.False(bag.Prop[1].gameObject.activeSelf);
        Assert.Equal("" + PlayerPrefs.GetInt("Gold"), Control.Gold_Text.text);

        int potions = PlayerPrefs.GetInt("Prop_7");
        Click("Prop_7");
        Click("Bag_Open");
        Assert.Equal(potions - 1, PlayerPrefs.GetInt("Prop_7"));
        // A mana potion uses one Prop_7 and sets mana to 200, the same as ManaBtn.
        Assert.Equal(200, Control.ManaTime.m_Mana);

        Click("Prop_4");
        // Picking Prop_4 leaves Bag_Open hidden.
        Assert.False(bag.Bag_Open.activeSelf);
    }

    [Fact]
    public void StatsRiseForSagesStonesUntilTheyRunOut()
    {
        Enter();
        Click("Page_Btn2");
        isValue_Page page = Get<isValue_Page>("Value_Page");
        Assert.Equal("8", page.Character_Value[1].text);
        Click("AddBtn0");
        // Each attack upgrade costs 3 stones, taking ATK from 8 to 9 and Prop_17 from 20 to 17.
        Assert.Equal(9, PlayerPrefs.GetInt("Player1_ATK"));
        Assert.Equal(20 - 3, PlayerPrefs.GetInt("Prop_17"));
        Assert.Equal("9", page.Character_Value[1].text);
        Assert.True(page.Updata_Ring.activeSelf);

        PlayerPrefs.SetInt("Prop_17", 2);
        Click("Value_Next");
        // With 2 stones on page two of five, AddBtn0 is disabled and AddBtn3 stays enabled.
        Assert.Equal("○●○○○", page.PageOOO.text);
        Assert.False(page.AddBtn[0].interactable);
        Assert.True(page.AddBtn[3].interactable);
        Click("Value_Prev");
        Click("Value_Prev");
        // Paging wraps: going back from page 2 to 1 and then once more lands on page 5.
        Assert.Equal("○○○○●", page.PageOOO.text);
        Assert.False(page.AddBtn[3].interactable);
        Assert.Contains("跟隨成長", page.Character_Value[1].text);

        Click("Introduction_Btn");
        Assert.StartsWith("<size=25>", page.Skill_Name[0].text);
        for (int z = 0; z < 4; z++) Click("Value_Page", "Display_Value", "" + z);
        Assert.True(Control.Commentary_windows.activeSelf);

        PlayerPrefs.SetInt("Prop_17", 99);
        PlayerPrefs.SetInt("Player2_DEF", 150);
        for (int i = 0; i < 3; i++) Click("Value_Prev");
        // Going back three times from page 5 passes pages 4 and 3 and reaches 2. There a DEF of
        // 150 disables AddBtn1, while 99 stones keep AddBtn0 enabled.
        Assert.Equal("○●○○○", page.PageOOO.text);
        Assert.False(page.AddBtn[1].interactable);
        Assert.True(page.AddBtn[0].interactable);
    }

    [Fact]
    public void TalentsCostCorrectAnswersAndStopAtTen()
    {
        Enter();
        PlayerPrefs.SetInt("Correct", 100);
        Click("Page_Btn3");
        isSuccess_Page page = Get<isSuccess_Page>("Success_Page");
        isSuccess_Achievement first = page.transform.GetChild(0).GetComponent<isSuccess_Achievement>();
        Assert.True(first.Upgrade_Btn.interactable);
        Assert.Equal("55", first.Upgrade_Money.text);
        Click("Success_Page", "isUpgrade", "1");
        Assert.Equal(2, PlayerPrefs.GetInt("Talent1_Lv"));
        // Level 1 to 2 costs 55 Correct, leaving 100 - 55 = 45, and the 45 left is not enough for
        // the next upgrade.
        Assert.Equal(45, PlayerPrefs.GetInt("Correct"));
        Assert.Equal("點數 45", page.Correct.text);
        Assert.Equal("等級 2\n效果 +14%", first.transform.GetChild(1).GetComponent<Text>().text);
        Assert.False(first.Upgrade_Btn.interactable);

        PlayerPrefs.SetInt("Talent2_Lv", 9);
        PlayerPrefs.SetInt("Correct", 1000);
        Click("Page_Btn0");
        Click("Page_Btn3");
        Click("Talent2_Upgrade");
        Assert.Equal(10, PlayerPrefs.GetInt("Talent2_Lv"));
        // Level 9 to 10 costs 175. At level 10 the upgrade is refused and its button is hidden.
        Assert.Equal(1000 - 175, PlayerPrefs.GetInt("Correct"));
        Assert.Equal("Talent2_Upgrade cannot be clicked", Program.Command(new[] { "click", "Success_Page", "isUpgrade", "2" }));
        Assert.Equal(10, PlayerPrefs.GetInt("Talent2_Lv"));
        isSuccess_Achievement second = page.transform.GetChild(1).GetComponent<isSuccess_Achievement>();
        Assert.False(second.Upgrade_Btn.gameObject.activeSelf);
    }

    [Fact]
    public void ManaCountsDownEverySecondAndRefills()
    {
        Enter();
        _13_ManaTime mana = Control.ManaTime;
        Assert.Equal("0", mana.Mana_Text.text);
        Click("ManaBtn");
        Assert.Equal(200, mana.m_Mana);
        Wait(3f);
        // Mana set to 200 drops by 1 each second, reaching 197 after 3 seconds, and the text is
        // coloured while it counts.
        Assert.Equal(197, mana.m_Mana);
        Assert.Equal("<color=#FFC427FF>197</color>", mana.Mana_Text.text);
    }

    [Fact]
    public void StarsAndBossGaugeFollowTheSave()
    {
        Enter();
        isStar star = Control.m_StarLv;
        Assert.False(star.StarBtn[0].interactable);
        Assert.False(star.BossBtn_SE.activeSelf);

        // The win that brings the third star shows the boss button on the way back.
        PlayerPrefs.SetInt("Star", 2);
        PlayerPrefs.SetInt("BossHP", 60);
        Click("Battel_Monster");
        Assert.True(Turn());
        BT.m_Monster.HP = 1;
        // With Star at 2 and monster HP at 1, the next win brings the third star.
        Assert.True(FightToTheEnd());
        Assert.True(Until(() => BT.Win_Obj.GetComponent<isSettlement>().AD_Obj.activeSelf, 20f));
        Click("AD_Decline");
        Wait(2f);
        Assert.True(star.StarBtn[2].interactable);
        Assert.True(star.BossBtn_SE.activeSelf);
        Assert.Equal("60%", star.BossHP_Lave.text);
        // BossHP 60 shows as "60%" and fills the gauge to 0.6.
        Assert.Equal(0.6f, star.BossHP_Img.fillAmount, 3);

        Control.MapControl.Map_Re(2);
        Assert.True(Control.MapControl.isMap[2].activeSelf);
        Assert.False(Control.MapControl.isMap[0].activeSelf);
        // Map_Re(2) shows map 2, hides map 0 and moves the map to x -100.
        Assert.Equal(-100f, Control.MapControl.transform.localPosition.x);
    }

    [Fact]
    public void KanaPadDrawsClearsAndSwitchesSheets()
    {
        Enter(1);
        PlayerPrefs.SetInt("Lv", 6);
        Click("Page_Btn1");
        Engine.Step();
        _14_Draw pad = Get<_14_Draw>("Draw");
        Assert.True(GameObject.Find("WordLock0") == null);
        Assert.True(GameObject.Find("WordLock1") != null);
        // At Lv 6 sheet 0 is unlocked, and sheet 1 reads that it opens on floor 11.
        Assert.Equal("第 11 層   解鎖", Get<WordLock>("WordLock1").transform.GetChild(0).GetComponent<Text>().text);

        Engine.SetMouse(200, 100, true);
        Engine.Step();
        // A press on the pad spawns a single Pencil(Clone) child.
        Transform pencil = pad.transform.Cast<Transform>().Single(t => t.name == "Pencil(Clone)");
        Engine.SetMouse(300, 100, null);
        Engine.Step();
        // Dragging to screen x 300 moves the pencil to world x 3.
        Assert.Equal(3f, pencil.position.x, 3);
        Engine.SetMouse(300, 100, false);
        Engine.Step();
        Click("Pad_Clear");
        Engine.Step();
        // Pad_Clear removes every pencil.
        Assert.DoesNotContain(pad.transform.Cast<Transform>(), t => t.name == "Pencil(Clone)");

        isJapan_Evolution sheets = pad.Japan_Evolution;
        Assert.True(sheets.R_Hiragana.activeSelf);
        Assert.False(sheets.R_Katakana.activeSelf);
        Click("Pad_Change");
        // Each Pad_Change swaps the hiragana and katakana sheets, and two changes return to
        // hiragana.
        Assert.False(sheets.H_Open);
        Assert.True(sheets.R_Katakana.activeSelf);
        Assert.False(sheets.R_Hiragana.activeSelf);
        Click("Pad_Change");
        Assert.True(sheets.R_Hiragana.activeSelf);
    }

    [Fact]
    public void MusicFadesToTheNewTrackAndSoundsUseTheirVolumes()
    {
        Enter();
        PlayerPrefs.SetFloat("SE_Value", 0.5f);
        _04_MusicControl music = Control.MusicControl;
        // SE_Value is saved before the reload so the reloaded scene reads it; after the reload,
        // source 1 sits at 0.35 and source 0 at 0.5.
        Engine.LoadScene("01");
        Engine.Step();
        music = Control.MusicControl;
        Assert.Equal(0.35f, music.voiceCoin[1].volume, 3);
        Assert.Equal(0.5f, music.voiceCoin[0].volume, 3);
        music.MusicPlay(2, 0);
        Wait(0.5f);
        // MusicPlay fades source 0 down within half a second, and by 1.5 seconds Tightness_Music
        // is playing back at 0.5.
        Assert.True(music.voiceCoin[0].volume < 0.5f);
        Wait(1f);
        Assert.Same(music.Tightness_Music, music.voiceCoin[0].clip);
        Assert.True(music.voiceCoin[0].playing);
        Assert.Equal(0.5f, music.voiceCoin[0].volume, 3);
        int se = music.voiceCoin[1].oneShots, voice = music.voiceCoin[2].oneShots;
        music.SEPlay("Touch");
        music.VocalsPlay("GoJyuOn/1");
        // SEPlay and VocalsPlay each add one one-shot, on sources 1 and 2 respectively.
        Assert.Equal(se + 1, music.voiceCoin[1].oneShots);
        Assert.Equal(voice + 1, music.voiceCoin[2].oneShots);
    }

    [Fact]
    public void TestLogReadsTheSaveAndResetsIt()
    {
        Enter();
        _999_Test_Log log = Get<_999_Test_Log>("Test_Log");
        // The log reads 1000 gold and 20 Prop_17 when the scene starts.
        Assert.Equal(1000, log.Gold);
        Assert.Equal(20, log.Prop_17);
        Click("Test_New_Btn");
        Assert.Equal(800, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(7, PlayerPrefs.GetInt("Player1_ATK"));
        Assert.Equal(0, PlayerPrefs.GetInt("Prop_6"));
        // Test_New_Btn rewrites the save to 800 gold, ATK 7 and no Prop_6, while log.Gold keeps
        // the value it read earlier.
        Assert.Equal(1000, log.Gold);
    }

    [Fact]
    public void VisualHelpersAimSpinFlipAndExpire()
    {
        Enter();
        Transform aim = Get<CameraTarget>("CameraTarget").transform;
        Transform flare = Get<RotateFlareHolder>("FlareHolder").transform;
        Assert.NotEqual(Quaternion.identity.w, flare.rotation.w);
        Assert.Equal(0f, aim.rotation.x + aim.rotation.y + aim.rotation.z, 3);
        aim.GetComponent<CameraTarget>().m_TargetOffset.position = new Vector3(10, 0, 0);
        Engine.Step();
        // An offset at (10, 0, 0) turns the target 90 degrees about y, so the quaternion's y
        // becomes sin 45° ≈ 0.7071.
        Assert.Equal(0.7071f, aim.rotation.y, 3);

        Mesh mesh = Get<ReverseNormals>("SkyDome").GetComponent<MeshFilter>().mesh;
        Assert.Equal(-1f, mesh.normals[0].z);
        // The first normal now points to z -1, the triangle reads 1, 0, 2, and the collider shares
        // the same mesh.
        Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
        Assert.Same(mesh, Get<ReverseNormals>("SkyDome").GetComponent<MeshCollider>().sharedMesh);
        // Without a mesh collider only the mesh is flipped.
        GameObject bare = new GameObject("BareDome");
        bare.AddComponent<MeshFilter>().mesh = new Mesh();
        bare.AddComponent<ReverseNormals>();
        Engine.Step();
        // A dome with only a mesh filter must run without logging an error.
        Assert.Empty(Engine.Errors);

        Wait(2.1f);
        // The Effect object is gone once 2.1 seconds have passed.
        Assert.True(GameObject.Find("Effect") == null);
    }
}
