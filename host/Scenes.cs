// The start's scene builders: what Unity keeps in the scene files "Home" and "01" and in the
// prefabs, built in code. Values that only a scene held (monster stats, floors, names) are the
// plainest set that lets the game run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's object tree in code, wires buttons to handlers by reflection and records
/// every wiring in Calls, so the host can find a button by its target, method and argument.
/// </summary>
public static class Scenes
{
    /// <summary>A button's persistent call, as a scene file holds it: the handler's component, name and argument.</summary>
    public class Call
    {
        /// <summary>
        /// Target, Method and Arg are what the host's three-word click matches on, with Arg
        /// compared as invariant-culture text, ignoring case.
        /// </summary>
        public Button Button;
        public Component Target;
        public string Method;
        public object Arg;
    }

    /// <summary>The persistent calls of the current scene's buttons.</summary>
    public static readonly List<Call> Calls = new List<Call>();

    /// <summary>
    /// Binds the scene names to their builders; the host loads "Home" first, and "01" is the battle
    /// scene.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Home", Home);
        Engine.RegisterScene("01", Battle);
    }

    // ---------------- scene "Home" ----------------
    static void Home()
    {
        // Root also empties Calls, so only this scene's buttons can be matched; the root stays
        // inactive until the end of the builder.
        GameObject root = Root("Home");
        GameObject home = Make("Home", root, typeof(_Home_MapMve), typeof(_04_MusicControl));
        Sounds(root, home.GetComponent<_04_MusicControl>());
        // Made and linked before Fill because Fill only touches unset fields: Diff_Obj then points
        // at this object and not at a blank child, and Fill resolves any other field of type
        // _999_Difficult to this one instance.
        _999_Difficult difficult = Make("Difficult", root, typeof(_999_Difficult)).GetComponent<_999_Difficult>();
        home.GetComponent<_Home_MapMve>().Diff_Obj = difficult.gameObject;
        // Fill runs after the hand-made objects exist and before the wiring below, which relies on
        // fields Fill has just set, such as Ex_Btn, CheckOver and Start_Btn.
        Fill(root);
        _Home_MapMve map = home.GetComponent<_Home_MapMve>();
        // The three difficulty buttons pass 1, 2 and 3 to the same handler; an int argument makes
        // Wire look for a Checkthis(int) overload.
        Wire(Make("Easy_Btn", difficult.gameObject), difficult, "Checkthis", 1);
        Wire(Make("Hard_Btn", difficult.gameObject), difficult, "Checkthis", 2);
        Wire(difficult.Ex_Btn.gameObject, difficult, "Checkthis", 3);
        // With no argument Wire looks up a parameterless isTheLV.
        Wire(difficult.CheckOver, difficult, "isTheLV");
        Wire(map.Start_Btn, map, "Home_Loading");
        // Hidden only after wiring, since Wire does not depend on whether an object is active.
        foreach (GameObject hidden in new[] { map.New_Ver, map.Start_Btn, map.Loading_Obj, map.ThankObj, difficult.gameObject, difficult.CheckOver })
            hidden.SetActive(false);
        // Activated last, once every field and button is in place.
        root.SetActive(true);
    }

    // ---------------- scene "01" ----------------
    static void Battle()
    {
        GameObject root = Root("01");
        // The templates for monsters, floating numbers and the pencil live under this inactive
        // holder, so GameObject.Find, which returns only active objects, never reaches them.
        GameObject prefabs = Make("Prefabs", root);
        prefabs.SetActive(false);

        // Each of these scripts has a single instance in the scene, so Fill points every unset
        // serialized field of these types at this object's components.
        GameObject gc = Make("GameControl", root, typeof(GameControl), typeof(_01_ClickSakura), typeof(_03_MonsterValue),
            typeof(_04_MusicControl), typeof(_99_Language), typeof(_07_BattelControl));
        GameControl control = gc.GetComponent<GameControl>();
        _07_BattelControl bt = gc.GetComponent<_07_BattelControl>();
        Sounds(root, gc.GetComponent<_04_MusicControl>());
        Make("Main Camera", root, typeof(Camera));

        // The five heroes, each with its class, an Animator and the hit sound as first child.
        isPlayer_All party = Make("Player_ALL", root, typeof(isPlayer_All)).GetComponent<isPlayer_All>();
        // Parallel arrays: index i gives hero i + 1 its class and its name, five of each.
        Type[] classes = { typeof(isMagician), typeof(isWarrior), typeof(isArcher), typeof(isPlayQueen), typeof(isPlayYukihime) };
        string[] names = { "亞莉亞", "萊諾", "夏佐", "女王蜂", "舞雪姬" };
        party.Player_Hero = new Player[5];
        party.Change_Btn = new Button[5];
        // Option_4 is made before the loop because each hero's change button is placed under it.
        bt.Option_4 = Make("Option_4", root);
        for (int i = 0; i < 5; i++)
        {
            GameObject hero = Make("Hero" + (i + 1), party.gameObject, typeof(Player), classes[i], typeof(Animator));
            Make("DamegeSE", hero);
            party.Player_Hero[i] = hero.GetComponent<Player>();
            party.Player_Hero[i].Number_Player = i + 1;
            party.Player_Hero[i].Name_Player = names[i];
            // Change_Btn i calls Option_Change(i); only indexes 0 to 2 start interactable, so hero
            // 4 and hero 5 start locked.
            party.Change_Btn[i] = Wire(Make("Change_Btn" + i, bt.Option_4), bt, "Option_Change", i);
            party.Change_Btn[i].interactable = i < 3;
        }
        // The first hero starts as both the fighting hero and the previous one.
        party.isFight_Hero = party.Old_Player = party.Player_Hero[0];

        // The quiz: the topic with its scoreboard, banks and kana tables, and three answer buttons.
        GameObject topic = Make("Topic", root, typeof(_08_Topic), typeof(_11_Scoreboard), typeof(_10_QuestionBank),
            typeof(_10_QuestionBank2), typeof(_10_QuestionBank3), typeof(GoJyuOn), typeof(Animator));
        _08_Topic quiz = topic.GetComponent<_08_Topic>();
        // Only slots 0 to 2 are assigned, so the arrays the topic component holds need at least
        // three entries.
        for (int i = 0; i < 3; i++)
        {
            quiz.isTest_Father[i] = Make("isTest_Father" + i, topic);
            _09_AnsEnter answer = Make("Answer" + i, quiz.isTest_Father[i], typeof(_09_AnsEnter), typeof(Button)).GetComponent<_09_AnsEnter>();
            quiz.isTest_Option[i] = answer;
            answer.AnsEnter_Text = Make("Text", answer.gameObject, typeof(Text)).GetComponent<Text>();
        }
        Wire(Make("RePlay_Btn", topic), topic.GetComponent<_10_QuestionBank>(), "m_RePlay");
        // Option_2 carries isSkill_Selection so that Fill later gives it the Skill_Btn entries
        // that Buttons wires.
        bt.Option_2 = Make("Option_2", root, typeof(isSkill_Selection));
        bt.Win_Obj = Make("Win_Obj", root, typeof(isSettlement));
        bt.m_BattelNote = Make("BattelNote", root, typeof(isBattelNote)).GetComponent<isBattelNote>();
        bt.Over_Lv = 30;
        // Made by hand so the bar is a child of GameControl with an Image, and Fill leaves it
        // alone.
        bt.SpeedBar_Player = Make("SpeedBar_Player", gc, typeof(Image));
        // Monsters runs before Fill so the distribution, the monster array and the boss resources
        // are set and Fill does not replace them with blanks.
        Monsters(bt, prefabs);
        // The kana sounds of the archer's listening questions: blank clips named by their path.
        for (int n = 1; n <= topic.GetComponent<GoJyuOn>().Romaji.Length; n++)
            Engine.Resources["Meow/GoJyuOn/" + n] = new AudioClip { name = "Meow/GoJyuOn/" + n };

        // The floating numbers, cloned by _01_ClickSakura.
        _01_ClickSakura pool = gc.GetComponent<_01_ClickSakura>();
        // Only Sakura is built with isRe set; the other three number templates are not.
        pool.Sakura = Number(prefabs, "Sakura", true);
        pool.CriHP = Number(prefabs, "CriHP", false);
        pool.CureHP = Number(prefabs, "CureHP", false);
        pool.PoisonHP = Number(prefabs, "PoisonHP", false);

        Pages(root, control, prefabs);
        // One object carries all three ad components, so Fill links fields of those types to it.
        AdmobGet admob = Make("Admob", root, typeof(AdmobGet), typeof(AdmobBar), typeof(AdmobInterstitial)).GetComponent<AdmobGet>();
        Make("FristTeacher", root, typeof(_100_FristTeacher));
        _999_Test_Log testLog = Make("Test_Log", root, typeof(_999_Test_Log)).GetComponent<_999_Test_Log>();
        Wire(Make("Test_New_Btn", testLog.gameObject), testLog, "Test_New");
        Visuals(root);

        // Fill comes after every hand-built part and before Buttons, which uses fields only Fill
        // sets, such as Option_Way, Option_1, Option_3, Lose_Declaration, ManaBtn, AD_Obj and
        // Re_Obj.
        Fill(root);
        Buttons(root, control, bt, admob);
        // These panels start hidden; R_Katakana belongs to the page-1 isJapan_Evolution that Pages
        // created.
        foreach (GameObject hidden in new[] { topic, bt.Option_1, bt.Option_2, bt.Option_3, bt.Option_4, bt.Win_Obj, bt.Lose_Declaration,
            control.isSystem, control.Interpretation_Black, control.Commentary_windows, control.Bag_Open, control.GoToFB.gameObject,
            control.isPage[1].GetComponent<isJapan_Evolution>().R_Katakana })
            hidden.SetActive(false);
        root.SetActive(true);
    }

    /// <summary>The buttons on objects that the generic pass made, each wired to its handler.</summary>
    static void Buttons(GameObject root, GameControl control, _07_BattelControl bt, AdmobGet admob)
    {
        // The battle choices pass 0 and 2; 1 goes to the boss button on the stars below.
        Wire(Make("Battel_Monster", bt.Option_Way), control, "Battel_Go", 0);
        Wire(Make("Battel_Practice", bt.Option_Way), control, "Battel_Go", 2);
        // The stars with the boss button sit beside the battle choices, and the mana video button
        // in the mana display that VIP hides.
        control.m_StarLv.transform.SetParent(bt.Option_Way.transform);
        Wire(control.m_StarLv.BossBtn_SE, control, "Battel_Go", 1);
        // Placed under Shackimg, so hiding that display also hides the video button.
        admob.ManaBtn.transform.SetParent(control.ManaTime.Shackimg.transform);
        // A bool argument makes Wire look for UserOptToWatchAd(bool); the mana button passes true
        // and the settlement offer false.
        Wire(admob.ManaBtn.gameObject, admob, "UserOptToWatchAd", true);

        // The turn menu, the attack and skills, the items and the way back.
        string[] menu = { "Option_1_Skill", "Option_1_Item", "Option_1_Change", "Option_1_Escape" };
        // The turn menu passes 1 to 4 in array order, so Skill is 1 and Escape is 4.
        for (int i = 0; i < menu.Length; i++) Wire(Make(menu[i], bt.Option_1), bt, "Option_1_Select", i + 1);
        // Attack is 0 and the three skill buttons are 1 to 3, so Skill_Btn needs at least three
        // entries.
        Wire(Make("Attack_Btn", bt.Option_2), bt, "Option_2_Select", 0);
        isSkill_Selection skills = bt.Option_2.GetComponent<isSkill_Selection>();
        for (int i = 0; i < 3; i++) Wire(skills.Skill_Btn[i].gameObject, bt, "Option_2_Select", i + 1);
        // Each drink button passes its own item number, and its name carries that number, for
        // example "Drink_8" calls Option_Use_Drink(8).
        foreach (int item in new[] { 4, 5, 6, 8, 9, 10, 11 }) Wire(Make("Drink_" + item, bt.Option_3), bt, "Option_Use_Drink", item);
        // Each back button is named after its panel, for example "Option_3_Back", and calls
        // Re_Option.
        foreach (GameObject option in new[] { bt.Option_2, bt.Option_3, bt.Option_4 }) Wire(Make(option.name + "_Back", option), bt, "Re_Option");

        // The end of a battle: the settlement's video offer and way back, and the defeat's.
        isSettlement settlement = bt.Win_Obj.GetComponent<isSettlement>();
        // The offer object itself becomes the button, so clicking anywhere on it asks for the
        // video.
        Wire(settlement.AD_Obj, admob, "UserOptToWatchAd", false);
        // The offer holds a way back too; leaving the settlement closes its level-up window.
        GameObject decline = Make("AD_Decline", settlement.AD_Obj);
        // Each way out gets two listeners that run in the order added: Exit_Battel(true) first,
        // then the level-up window is hidden; only the first is recorded in Calls.
        foreach (GameObject back in new[] { settlement.Re_Obj, decline })
        {
            Wire(back, bt, "Exit_Battel", true);
            back.GetComponent<Button>().onClick.AddListener(() => settlement.LvUp_Obj.gameObject.SetActive(false));
        }
        // Defeat leaves through the same handler with false.
        Wire(Make("Lose_Exit", bt.Lose_Declaration), bt, "Exit_Battel", false);

        // The system page in the top right: links, guide books and quit.
        Wire(Make("System_Open", root), control, "isSystem_Page", true);
        Wire(Make("System_Close", control.isSystem), control, "isSystem_Page", false);
        Wire(Make("FB_Btn", control.isSystem), control, "Goto_FB");
        Wire(Make("IG_Btn", control.isSystem), control, "Goto_IG");
        // Books 0 to 2 pass their index to Goto_Teacher_Book.
        for (int i = 0; i < 3; i++) Wire(Make("Book_Btn" + i, control.isSystem), control, "Goto_Teacher_Book", i);
        Wire(Make("Quit_Btn", control.isSystem), bt, "Exit");

        Wire(Make("Commentary_Close", control.Commentary_windows), control, "notCommentary");
        // The close button's handler is on the _100_GameIAP component that Pages stored in GoToFB.
        Wire(Make("Thanks_Close", control.GoToFB.gameObject), control.GoToFB, "ClosePage");
        Wire(Make("Note_Open", root), bt.m_BattelNote, "Open_Close", true);
        Wire(Make("Note_Close", bt.m_BattelNote.gameObject), bt.m_BattelNote, "Open_Close", false);

        // The stats page is the isValue_Page on page 2, which Pages built before this call.
        isValue_Page stats = control.isPage[2].GetComponent<isValue_Page>();
        // Previous and next pass -1 and 1 to the same Exchange(int).
        Wire(Make("Value_Prev", stats.gameObject), stats, "Exchange", -1);
        Wire(Make("Value_Next", stats.gameObject), stats, "Exchange", 1);
        Wire(Make("Introduction_Btn", stats.gameObject), stats, "IntroductionHero");
        // AddBtn and Skill_img need at least four entries; upgrades pass 1 to 4 while
        // Display_Value passes 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            Wire(stats.AddBtn[i].gameObject, stats, "UpgradeAbility", i + 1);
            Wire(stats.Skill_img[i].gameObject, stats, "Display_Value", i);
        }
    }

    /// <summary>
    /// Builds the monster templates under the inactive prefab holder, gives them to the
    /// distribution and the battle control, and registers each boss under a resource path.
    /// </summary>
    static void Monsters(_07_BattelControl bt, GameObject prefabs)
    {
        // Number, class, name, floor where it starts to appear, floor where it dies out.
        object[][] normal =
        {
            new object[] { 1, typeof(isSlime), "史萊姆", 1, 6 },
            new object[] { 2, typeof(isSlime_Blue), "藍史萊姆", 2, 8 },
            new object[] { 3, typeof(isSlime_Green), "綠史萊姆", 4, 10 },
            new object[] { 5, typeof(isPupa), "蜂蛹", 6, 12 },
            new object[] { 6, typeof(isBeeSoldier), "蜂兵", 8, 14 },
            new object[] { 7, typeof(isBeeGuards), "蜂衛", 10, 16 },
            new object[] { 8, typeof(isBeeChief), "蜂隊長", 12, 18 },
            new object[] { 9, typeof(isDesertWolf), "沙漠狼", 14, 20 },
            new object[] { 10, typeof(isSnowWolf), "雪狼", 16, 22 },
            new object[] { 11, typeof(isIceGiant), "冰巨人", 18, 24 },
            new object[] { 12, typeof(isCatArcher), "貓弓手", 20, 26 },
            new object[] { 13, typeof(isCatAssassin), "貓刺客", 22, 28 },
            new object[] { 14, typeof(isSkullSoldier), "骷髏兵", 24, 31 },
            new object[] { 15, typeof(isSkullLancer), "骷髏槍兵", 26, 31 },
            new object[] { 16, typeof(isSoul), "幽魂", 28, 31 },
        };
        // The distribution hangs under the battle control's object and is set on it before Fill
        // runs.
        GameObject holder = Make("Distribution", bt.gameObject, typeof(isMonsterDistribution));
        isMonsterDistribution distribution = holder.GetComponent<isMonsterDistribution>();
        bt.MonsterDistribution = distribution;
        // Each row is read by position, so the columns must stay in the order number, type, name,
        // appear, noAppear, and the numbers must stay boxed ints for the casts.
        distribution.Normal_Monster = normal.Select(m => Monster(prefabs, (int)m[0], (Type)m[1], (string)m[2], (int)m[3], (int)m[4])).ToArray();
        // The extra monster starts and ends on floor 0.
        distribution.Monster_017 = Monster(prefabs, 17, typeof(isSnowBeast), "小雪獸", 0, 0);
        // The table has 15 rows, so entries 0 to 14 get the normal monsters in table order and
        // every later entry gets Monster_017; the array's length comes from the component.
        for (int i = 0; i < bt.MMMMMMMMMMM.Length; i++)
            bt.MMMMMMMMMMM[i] = i < distribution.Normal_Monster.Length ? distribution.Normal_Monster[i] : distribution.Monster_017;

        // Bosses, loaded by Resources.Load("Boss/" + number); 110, 120 and 131-133 are main bosses.
        string[] bosses =
        {
            "巨型史萊姆", "蜂后", "劇毒史萊姆", "騎士", "蜂后", "狼王", "冰泰坦", "蜂后", "銀狼", "雪姬",
            "貓勇者", "雪姬", "蜂后", "貓神射手", "少校", "雪姬", "魔女", "膽小鬼", "騎兵", "魔女",
            "蜂后", "雪姬", "魔女", "蜂后", "雪姬", "魔女", "蜂后", "雪姬", "魔女", null,
            "蜂后", "雪姬", "魔女",
        };
        Assembly game = typeof(Monster).Assembly;
        // Numbers 101 to 133 map to indexes 0 to 32 of the 33 names; the null at index 29 skips
        // 130.
        for (int n = 101; n <= 133; n++)
        {
            if (bosses[n - 101] == null) continue;
            // The boss class is found by name prefix, for example "_105_" for 105; First throws if
            // no type matches.
            Type type = game.GetTypes().First(t => t.Name.StartsWith("_" + n + "_"));
            Monster boss = Monster(prefabs, n, type, bosses[n - 101], 0, 0, true);
            // 110 gives 1, 120 gives 2, and 131 to 133 give 3, because 130 was skipped; every
            // other boss gets 0.
            boss.isMainBoss = n == 110 ? 1 : n == 120 ? 2 : n > 130 ? 3 : 0;
            Engine.Resources["Boss/" + n] = boss.gameObject;
        }
    }

    /// <summary>
    /// A boss template gets higher base values and per-level growth than a normal one: HP 200
    /// against 50, with 40 against 12 added per level, while AGI, LUK and their growth are the same
    /// for both.
    /// </summary>
    static Monster Monster(GameObject prefabs, int number, Type type, string name, int appear, int noAppear, bool boss = false)
    {
        // Named after its class, so each template's name is unique under the prefab holder.
        GameObject go = Make(type.Name, prefabs, typeof(Monster), type, typeof(_05_Treasure), typeof(Animator));
        Make("DamegeSE", go);
        Monster m = go.GetComponent<Monster>();
        m.Number_Monster = number;
        m.Name_Monster = name;
        m.m_Appear = appear;
        m.m_NoAppear = noAppear;
        m.isMVP = boss;
        m.HP_Value = boss ? 200 : 50;
        m.STR_Value = boss ? 12 : 8;
        m.DEF_Value = boss ? 6 : 4;
        m.AGI_Value = 8;
        m.LUK_Value = 4;
        m.HP_Lv = boss ? 40f : 12f;
        m.Str_Lv = boss ? 2f : 1.2f;
        m.Def_Lv = boss ? 1f : 0.6f;
        m.Agi_Lv = 0.2f;
        m.Luk_Lv = 0.3f;
        _05_Treasure loot = go.GetComponent<_05_Treasure>();
        loot.NormalWater_1 = 2;
        loot.NormalWater_2 = 3;
        loot.WinningWater = 4;
        loot.NormalProp_1 = 11;
        loot.NormalProp_2 = 12;
        loot.WinningProp = 15;
        return m;
    }

    /// <summary>
    /// Builds one floating-number template with an HPText child; pooled sets isRe.
    /// </summary>
    static GameObject Number(GameObject prefabs, string name, bool pooled)
    {
        GameObject go = Make(name, prefabs, typeof(_02_Sakura));
        _02_Sakura sakura = go.GetComponent<_02_Sakura>();
        sakura.isRe = pooled;
        sakura.recoveryTime = 1f;
        sakura.HPText = Make("HPText", go, typeof(Text)).GetComponent<Text>();
        return go;
    }

    static void Pages(GameObject root, GameControl control, GameObject prefabs)
    {
        GameObject menu = Make("Menu", root);
        // Six pages with six buttons; button i calls Pagebtn(i).
        control.isPage = new GameObject[6];
        control.isPage_Btn = new Button[6];
        for (int i = 0; i < 6; i++)
            control.isPage_Btn[i] = Wire(Make("Page_Btn" + i, menu), control, "Pagebtn", i);

        // Page 0: the map with its stars and the mana.
        GameObject map = control.isPage[0] = Make("Map_Page", root);
        control.m_StarLv = Make("Star", map, typeof(isStar)).GetComponent<isStar>();
        control.ManaTime = Make("ManaTime", map, typeof(_13_ManaTime)).GetComponent<_13_ManaTime>();
        control.MapControl = Make("MapControl", map, typeof(_06_MapControl)).GetComponent<_06_MapControl>();

        // Page 1: the kana pad, its reference sheets and the locks on what is not open yet.
        GameObject kana = control.isPage[1] = Make("Draw", root, typeof(_14_Draw), typeof(isJapan_Evolution));
        Wire(Make("Pad_Clear", kana), kana.GetComponent<_14_Draw>(), "ClearAllPencils");
        Wire(Make("Pad_Change", kana), kana.GetComponent<_14_Draw>(), "ChangeText");
        GameObject pencil = Make("Pencil", prefabs);
        // Pencil is a non-public field, so it is set by reflection; GetField returns null if the
        // field is missing, and SetValue then throws.
        typeof(_14_Draw).GetField("Pencil", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(kana.GetComponent<_14_Draw>(), pencil);
        // Each pair is one lock's Easy_UnLock and Hard_UnLock values, in that order.
        int[][] locks = { new[] { 5, 3 }, new[] { 11, 7 }, new[] { 19, 10 }, new[] { 25, 15 } };
        for (int i = 0; i < locks.Length; i++)
        {
            WordLock wordLock = Make("WordLock" + i, kana, typeof(WordLock)).GetComponent<WordLock>();
            wordLock.Easy_UnLock = locks[i][0];
            wordLock.Hard_UnLock = locks[i][1];
            Make("Text", wordLock.gameObject, typeof(Text));
        }

        // Page 2: the heroes' stats.
        control.isPage[2] = Make("Value_Page", root, typeof(isValue_Page), typeof(isValue_Computer), typeof(Animator));

        // Page 3: the talents, eight rows of icon, text and upgrade button.
        GameObject success = control.isPage[3] = Make("Success_Page", root, typeof(isSuccess_Page));
        // adds[i] becomes talent i + 1's Add value; row i's upgrade button calls isUpgrade(i + 1).
        int[] adds = { 7, 7, 4, 1, 1, 2, 7, 2 };
        for (int i = 0; i < 8; i++)
        {
            GameObject row = Make("Talent" + (i + 1), success, typeof(isSuccess_Achievement));
            Make("Talent" + (i + 1) + "_Icon", row, typeof(Button));
            Make("Text", row, typeof(Text));
            isSuccess_Achievement talent = row.GetComponent<isSuccess_Achievement>();
            talent.Upgrade_Btn = Wire(Make("Talent" + (i + 1) + "_Upgrade", row), success.GetComponent<isSuccess_Page>(), "isUpgrade", i + 1);
            talent.Add = adds[i];
            talent.Inner_text = new[] { "等級 ", "效果 +", "%" };
        }

        // Page 4: the bag, a slot per item with its icon and count.
        GameObject bag = control.isPage[4] = Make("Bag_Page", root, typeof(isBag_Page));
        isBag_Page bagPage = bag.GetComponent<isBag_Page>();
        // The bag's slot count is the length of its Prop array; slot i calls Display_Value(i + 1),
        // so slots are numbered from 1.
        for (int i = 0; i < bagPage.Prop.Length; i++)
        {
            bagPage.Prop[i] = Make("Prop_" + (i + 1), bag, typeof(isBag_Prop)).GetComponent<isBag_Prop>();
            Make("Icon", bagPage.Prop[i].gameObject, typeof(Image));
            Make("Quantity", bagPage.Prop[i].gameObject, typeof(Text));
            Wire(bagPage.Prop[i].gameObject, bagPage, "Display_Value", i + 1);
        }
        // One object serves as Bag_Open for both the bag page and the control; Wire reuses its
        // Button, so one click runs Open_Bag and then notCommentary, and both calls are in Calls.
        bagPage.Bag_Open = control.Bag_Open = Make("Bag_Open", root);
        Wire(bagPage.Bag_Open, bagPage, "Open_Bag");
        Wire(bagPage.Bag_Open, control, "notCommentary");

        // Page 5: the shop, whose list puts what is owned last.
        GameObject shop = control.isPage[5] = Make("Shop_Page", root, typeof(Purchaser));
        GameObject list = Make("Shop_List", shop, typeof(ChildChange));
        ChildChange change = list.GetComponent<ChildChange>();
        change.m_VIP = Make("forestvip", list, typeof(Button));
        change.m_Donate_30 = Make("forest30", list, typeof(Button));
        change.m_Donate_120 = Make("forest120", list, typeof(Button));
        change.m_Donate_300 = Make("forest300", list, typeof(Button));
        // The four shop items are also the buy buttons, in the same order.
        change.BuyBtn = new[] { change.m_VIP, change.m_Donate_30, change.m_Donate_120, change.m_Donate_300 }.Select(item => item.GetComponent<Button>()).ToArray();
        // A buy button asks the store for the product; the grant waits until the store reports a purchase.
        foreach (Button buy in change.BuyBtn)
        {
            // Copied into a local per iteration so each listener keeps its own product id, which
            // is the button's name.
            string id = buy.name;
            buy.onClick.AddListener(() => UnityPurchasing.Store.InitiatePurchase(id));
        }
        shop.GetComponent<Purchaser>().Buy_Obj = list;
        Wire(Make("RestorePurchases", shop, typeof(RestorePurchases)), shop.GetComponent<Purchaser>(), "RestorePurchases");
        control.GoToFB = Make("GameIAP", root, typeof(_100_GameIAP)).GetComponent<_100_GameIAP>();

        // Pages 1 to 5 start hidden and only the map page shows.
        for (int i = 1; i < 6; i++) control.isPage[i].SetActive(false);

        // The guide books, shut until opened.
        Type[] books = { typeof(TBook_1), typeof(TBook_2), typeof(TBook_3) };
        control.Teacher_Book = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject book = control.Teacher_Book[i] = Make(books[i].Name, root, books[i]);
            Component guide = book.GetComponent(books[i]);
            // NNN and PPP are public fields found by name, filled with next and previous buttons
            // that pass 1 and -1 to ReBook.
            books[i].GetField("NNN").SetValue(guide, Wire(Make(books[i].Name + "_NNN", book), guide, "ReBook", 1));
            books[i].GetField("PPP").SetValue(guide, Wire(Make(books[i].Name + "_PPP", book), guide, "ReBook", -1));
            Wire(Make(books[i].Name + "_Close", book), guide, "ClosePage");
            book.SetActive(false);
        }
        control.m_Article = new[] { Make("Article_Title", root, typeof(Text)).GetComponent<Text>(), Make("Article_Text", root, typeof(Text)).GetComponent<Text>() };

        // A pressable button and an item with a tooltip.
        Make("Press_Button", menu, typeof(Button), typeof(ButtonMove));
        m_Description tip = Make("Description", menu, typeof(m_Description)).GetComponent<m_Description>();
        tip.m_Title = "速度";
        tip.m_Article = "影響行動條的速度。";
        tip.PosY = -50f;
    }

    static void Visuals(GameObject root)
    {
        CameraTarget aim = Make("CameraTarget", root, typeof(CameraTarget)).GetComponent<CameraTarget>();
        aim.m_TargetOffset = Make("Target", root).transform;
        // The aim target sits 10 units ahead along z from its parent.
        aim.m_TargetOffset.localPosition = new Vector3(0, 0, 10);
        Make("FlareHolder", root, typeof(RotateFlareHolder));
        GameObject sky = Make("SkyDome", root, typeof(MeshFilter), typeof(MeshCollider), typeof(ReverseNormals));
        // A single triangle with three normals gives ReverseNormals a mesh to work on.
        Mesh mesh = new Mesh { normals = new[] { new Vector3(0, 0, 1), new Vector3(0, 1, 0), new Vector3(1, 0, 0) } };
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        sky.GetComponent<MeshFilter>().mesh = mesh;
        Make("Effect", root, typeof(_00_Delete)).GetComponent<_00_Delete>().DelTime = 2f;
    }

    // ---------------- helpers ----------------
    static GameObject Root(string name)
    {
        // Clearing here keeps the previous scene's buttons out of the host's click matching.
        Calls.Clear();
        GameObject root = new GameObject("Scene " + name);
        root.SetActive(false);
        return root;
    }

    /// <summary>The three sources, and blank clips for the music fields and the sound effects that src/ plays.</summary>
    static void Sounds(GameObject root, _04_MusicControl music)
    {
        foreach (string name in new[] { "Music", "SE", "Voice" }) Make(name, root, typeof(AudioSource));
        foreach (string name in new[] { "Usually_Music", "Battel_Music", "Tightness_Music", "Exercise_Music" })
            typeof(_04_MusicControl).GetField(name).SetValue(music, new AudioClip { name = name });
        // The list is split on single spaces, so each name becomes a blank clip under "SE/" plus
        // that name, for example "SE/LvUP".
        foreach (string name in ("A515 BC_TT BEE_hit Back Buy Cane Cure Dragon_Fire DrinkWater GOAL GodShield GodTree Hearthstone HolyDef Lock LvUP NotRun "
            + "OO Poison_A Poisoned Run StarAdd Touch Touch2 Touch3 Updata Warning XX YouT _archer_attack _stun hitwave w22 win_good wlof_A wolf_Eyes wolf_attack").Split(' '))
            Engine.Resources["SE/" + name] = new AudioClip { name = "SE/" + name };
    }

    /// <summary>A child object of parent with the given components, placed before they are added.</summary>
    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // The object is in the tree before any component is added.
        go.transform.SetParent(parent.transform);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>Gives the object a button whose click calls the target's handler with the argument.</summary>
    static Button Wire(GameObject go, Component target, string method, object arg = null)
    {
        // An existing Button is reused, so wiring the same object twice adds a second listener to
        // one button.
        Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        // The overload is chosen by the argument's runtime type: no argument means a parameterless
        // method, an int means (int), a bool means (bool).
        MethodInfo handler = target.GetType().GetMethod(method, arg == null ? Type.EmptyTypes : new[] { arg.GetType() });
        // The lambda captures handler, target and arg, so each button keeps its own call.
        button.onClick.AddListener(() => handler.Invoke(target, arg == null ? null : new[] { arg }));
        Calls.Add(new Call { Button = button, Target = target, Method = method, Arg = arg });
        return button;
    }

    /// <summary>
    /// The generic pass: every serialized field of an object or component type that is still unset
    /// points at the scene's one instance of a game type, or gets a blank placeholder; arrays keep
    /// their length. Placeholders carrying a game script start inactive.
    /// </summary>
    static void Fill(GameObject root)
    {
        Assembly game = typeof(GameControl).Assembly;
        // The component list is taken once, in the depth-first order of Tree, and then grows as
        // placeholders are added.
        List<Component> all = Tree(root).SelectMany(Engine.ComponentsOf).ToList();
        // An index loop is used because Placeholder appends to the list; the new components are
        // visited too, so a placeholder's own fields get filled as well.
        for (int k = 0; k < all.Count; k++)
        {
            Component owner = all[k];
            // Only the game's own scripts are filled; engine and UI components keep their
            // defaults.
            if (owner.GetType().Assembly != game) continue;
            foreach (FieldInfo f in Engine.SerializedFields(owner.GetType()))
            {
                // Fields marked HideInInspector are left for the scripts to set themselves.
                if (f.IsDefined(typeof(HideInInspector))) continue;
                // An array field keeps its length and only its empty slots get filled; a null
                // array field is left null, since the pattern fails on null.
                if (f.FieldType.IsArray && f.GetValue(owner) is Array array)
                {
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) as UnityEngine.Object == null && Needed(f.FieldType.GetElementType()))
                            array.SetValue(Placeholder(f.Name + i, f.FieldType.GetElementType(), owner, all, game), i);
                }
                else if (Needed(f.FieldType) && f.GetValue(owner) as UnityEngine.Object == null)
                    f.SetValue(owner, Placeholder(f.Name, f.FieldType, owner, all, game));
            }
        }
    }

    static bool Needed(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

    /// <summary>
    /// A game type with exactly one instance in the list gets that instance; with none or several,
    /// a new child named after the field is made under the owner.
    /// </summary>
    static object Placeholder(string name, Type type, Component owner, List<Component> all, Assembly game)
    {
        if (type.Assembly == game)
        {
            Component[] found = all.Where(type.IsInstanceOfType).ToArray();
            if (found.Length == 1) return found[0];
        }
        GameObject go = Make(name, owner.gameObject);
        // GameObject and Transform fields get the bare child and its transform, which stay active.
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        // A game script is added to an inactive child, so the placeholder stays out of the active
        // hierarchy.
        if (type.Assembly == game) go.SetActive(false);
        Component c = go.AddComponent(type);
        // Adding it to the list means a later field of the same type finds this one instance: if
        // two fields need a type with no instance, the first makes one and the second reuses it.
        all.Add(c);
        return c;
    }

    /// <summary>
    /// Yields the object, then each child's subtree in child order: depth-first, parents before
    /// children.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject g)
    {
        yield return g;
        for (int i = 0; i < g.transform.childCount; i++)
            foreach (GameObject c in Tree(g.transform.GetChild(i).gameObject)) yield return c;
    }
}
