/*
 * Plays the game's rewarded video, banner, interstitial and shop the way a player would, then
 * checks PlayerPrefs, UI text and the counters kept by BannerView, InterstitialAd and
 * UnityPurchasing.Store. Each test starts with Enter and uses the Battle base's Click, Wait and
 * Until helpers, so the order of clicks and waits matters: cooldowns, ad requests and scene
 * changes are only checked after the waits shown. ADWatch counts watched videos toward 35, the
 * count BattleRuleTests uses to unlock heroes 4 and 5. Shop tests open the shop page and step once
 * so the Purchaser has set up StoreStandIn. Purchases are then declined by InitiatePurchase,
 * reported as paid through ReportPurchase, or made by calling BuyNonConsumable directly.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Rewarded video, banner, interstitial and the shop, through the ad and billing stand-ins.</summary>
public class AdShopTests : Battle
{
    /// <summary>
    /// Looked up by name on every read rather than cached, so after a scene reload the test reads
    /// that scene's GameControl.
    /// </summary>
    static GameControl Control { get { return Get<GameControl>("GameControl"); } }

    [Fact]
    public void RewardedVideoRefillsManaAndCountsTheView()
    {
        // The first video is watched while the scene's effect is still waiting to destroy itself.
        Enter(1, 1.1f);
        AdmobGet ad = Get<AdmobGet>("Admob");
        Assert.True(ad.ManaBtn.interactable);
        // Mana starts at 0 here, and one watched video sets it to 200.
        Assert.Equal(0, Control.ManaTime.m_Mana);
        Click("ManaBtn");
        Assert.Equal(200, Control.ManaTime.m_Mana);
        Assert.Equal(1, PlayerPrefs.GetInt("ADWatch"));
        Assert.Equal("1", Control.ADWatch_Text.text);
        // ADWatch_Cold fills by watched videos out of 35, so one video gives 1/35, about 0.0286,
        // compared to four decimals.
        Assert.Equal(1 / 35f, Control.ADWatch_Cold.fillAmount, 4);
        // Sending the watch handler straight after the first video is refused because ManaBtn is
        // no longer interactable, and ADWatch stays at 1.
        Assert.Equal("ManaBtn cannot be clicked", Program.Command(new[] { "click", "Admob", "UserOptToWatchAd", "true" }));
        Assert.Equal(1, PlayerPrefs.GetInt("ADWatch"));
        // After 1.1 s the button is usable again, so the second video counts.
        Wait(1.1f);
        Click("ManaBtn");
        Assert.Equal(2, PlayerPrefs.GetInt("ADWatch"));
        // The scene's next Admob is the only one that the shared video still rewards.
        Engine.LoadScene("01");
        Wait(1.1f);
        Click("ManaBtn");
        Assert.Equal(3, PlayerPrefs.GetInt("ADWatch"));
    }

    [Fact]
    public void RewardedVideoAfterAWinDoublesTheLoot()
    {
        Enter();
        Click("Battel_Monster");
        Assert.True(Turn());
        // Setting the monster to 1 HP lets FightToTheEnd finish in a win.
        BT.m_Monster.HP = 1;
        Assert.True(FightToTheEnd());
        isSettlement settlement = BT.Win_Obj.GetComponent<isSettlement>();
        Assert.True(Until(() => settlement.AD_Obj.activeSelf, 20f));
        // Gold is read once the video offer is shown, so the check below sees only what the video
        // adds.
        int gold = PlayerPrefs.GetInt("Gold");
        int first = settlement.BattelControl.m_Monster.Treasure.First_Gold;
        Click("AD_Obj");
        Wait(2f);
        // The label shows twice the monster's First_Gold while stored gold rises by one more
        // First_Gold; for example, First_Gold 40 shows 80 and adds 40 to Gold.
        Assert.Equal("金幣 " + first * 2 + " 枚 (2倍)", settlement.Gold.text);
        Assert.EndsWith("(2倍)", settlement.Porp_1.text + settlement.Porp_2.text);
        Assert.True(settlement.Re_Obj.activeSelf);
        Assert.Equal(gold + first, PlayerPrefs.GetInt("Gold"));
        // The doubling video is counted in ADWatch like the mana video.
        Assert.Equal(1, PlayerPrefs.GetInt("ADWatch"));
    }

    [Fact]
    public void BattleStartChecksTheVideoAndEscapeShowsAnInterstitial()
    {
        Enter();
        AdmobGet ad = Get<AdmobGet>("Admob");
        // Watching the mana video uses up the loaded video, so starting the battle finds none and
        // asks for a new one.
        Click("ManaBtn");
        Assert.False(ad.rewardBasedVideo.IsLoaded());
        Click("Battel_Monster");
        Assert.Equal("重新請求", ad.Report_Text.text);
        // The new request is answered within the 1.1 s wait.
        Wait(1.1f);
        Assert.True(ad.rewardBasedVideo.IsLoaded());
        Assert.Equal("廣告請求成功", ad.Report_Text.text);
        Assert.True(Turn());
        Assert.Equal(1, BannerView.showing);

        int shown = InterstitialAd.shows;
        // With the seed picked for an escape roll of 1, the escape succeeds, and leaving the
        // battle takes the banner down and shows exactly one interstitial.
        UnityEngine.Random.InitState(Rolls.Seed(1, 100, roll => roll == 1));
        Click("Option_1_Escape");
        Wait(2f);
        Assert.Equal(0, BannerView.showing);
        Assert.Equal(shown + 1, InterstitialAd.shows);
    }

    [Fact]
    public void ShopAsksTheStoreWhichAnswersUnpaidAndRestoreIsNotSupportedHere()
    {
        Enter();
        Purchaser shop = Control.isPage[5].GetComponent<Purchaser>();
        Click("Page_Btn5");
        // One step lets the shop page's Purchaser register with UnityPurchasing and hand over its
        // four products.
        Engine.Step();
        Assert.Same(shop, UnityPurchasing.Store.listener);
        Assert.Equal(4, UnityPurchasing.Store.products.Count);
        // Purchase and restore messages come through Debug.Log, which writes to Console.Out, so
        // they are captured here; the finally puts the console back even if a click throws.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Click("RestorePurchases");
            Click("forestvip");
        }
        finally { Console.SetOut(console); }
        // Application.platform is fixed to LinuxPlayer, so the restore is reported as unsupported.
        Assert.Contains("Not supported on this platform", output.ToString());
        // StoreStandIn declines any product it holds, so forestvip fails as PaymentDeclined and
        // VIP stays 0.
        Assert.Contains("購買失敗: 'forestvip', PurchaseFailureReason: PaymentDeclined", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("VIP"));
    }

    [Fact]
    public void StoreReportedPurchaseGrantsTheProductOnce()
    {
        Enter();
        Click("Page_Btn5");
        Engine.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("Prop_2"));
        // ReportPurchase calls the shop's ProcessPurchase as if the store had been paid.
        Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.Store.ReportPurchase("forest120"));
        // forest120 marks Donate_120 with 999 and adds 15 Prop_2, so 0 becomes 15.
        Assert.Equal(999, PlayerPrefs.GetInt("Donate_120"));
        Assert.Equal(15, PlayerPrefs.GetInt("Prop_2"));
        Assert.Equal("獲得 <color=#76FFAAFF>冒險背包</color> 15 個", Control.GoToFB.PromptText.text);
        // Reporting the same product again leaves Prop_2 at 15, so it is granted only once.
        UnityPurchasing.Store.ReportPurchase("forest120");
        Assert.Equal(15, PlayerPrefs.GetInt("Prop_2"));
        ChildChange list = Get<ChildChange>("Shop_List");
        // The bought item moves to the list's fourth child and its buy button is disabled.
        Assert.Same(list.m_Donate_120.transform, list.transform.GetChild(3));
        Assert.False(list.BuyBtn[2].interactable);
    }

    [Fact]
    public void BoughtNoAdsGrantsVipAndGoesHomeWithoutAds()
    {
        Enter();
        Click("Page_Btn5");
        Engine.Step();
        Purchaser shop = Control.isPage[5].GetComponent<Purchaser>();
        // Called on the Purchaser directly; forest30 adds 3 Prop_2.
        shop.BuyNonConsumable("forest30");
        Assert.Equal(3, PlayerPrefs.GetInt("Prop_2"));
        // Closing the thanks after forest30 stays in scene 01, while after forestvip it goes to
        // Home.
        Click("Thanks_Close");
        Wait(0.1f);
        Assert.Equal("01", Engine.Scene);

        shop.BuyNonConsumable("forestvip");
        // VIP is set to 999; the VIP item moves to the third child ahead of Donate_30, and its buy
        // button is disabled.
        Assert.Equal(999, PlayerPrefs.GetInt("VIP"));
        ChildChange list = Get<ChildChange>("Shop_List");
        Assert.Same(list.m_VIP.transform, list.transform.GetChild(2));
        Assert.Same(list.m_Donate_30.transform, list.transform.GetChild(3));
        Assert.False(list.BuyBtn[0].interactable);
        Assert.True(Control.GoToFB.VIP_img.activeSelf);
        Click("Thanks_Close");
        Wait(0.1f);
        Assert.Equal("Home", Engine.Scene);
        Wait(3f);
        Assert.True(GameObject.Find("ThankObj") != null);

        Engine.LoadScene("01");
        // Back in 01 with VIP set, the video counter is hidden, mana shows its unlimited label and
        // ManaBtn refuses clicks; in battle no banner is shown and MaxHP equals the sum of every
        // hero's HP.
        Engine.Run(3f);
        Assert.False(Control.ADWatch_Obj.activeSelf);
        Assert.Equal("<color=#FFC427FF>放題</color>", Control.ManaTime.Mana_Text.text);
        Assert.Equal("ManaBtn cannot be clicked", Program.Command(new[] { "click", "Admob", "UserOptToWatchAd", "true" }));
        Click("Battel_Monster");
        Assert.True(Turn());
        Assert.Equal(0, BannerView.showing);
        Assert.Equal(System.Linq.Enumerable.Sum(BT.m_Player.Player_Hero, hero => hero.HP), (int)BT.m_Player.MaxHP);
    }
}
