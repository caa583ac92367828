/*
 * Checks the purchase and ad screens (the diamond shop, the first-purchase offer and the win
 * screen) plus the ad buttons and counters, all driven by button presses in a started framework.
 * PhonePlatform.Store.Paid decides whether a purchase succeeds. Results are read from IAP_EVENT
 * answers recorded by StoreAnswers and from the shared profile's Diamond, Gold and AdsCount. Ad
 * components are assembled on new GameObjects with Child, and Init then binds them to a data
 * object and a completion callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class ShopTests : GameTest
{
    // Slots 1..6 of the shop are these boxes, paired with recharge rows 0..5.
    private static readonly string[] Boxes = { "box1", "box1 (1)", "box1 (2)", "box1 (5)", "box1 (4)", "box1 (3)" };
    private static ContextManager Contexts => Singleton<ContextManager>.Instance;
    /// <summary>
    /// Re-read on each access, so it always reflects the current shared game data.
    /// </summary>
    private static StrategyGameProfile Profile => StrategyGameData.Instance.profile;

    public ShopTests()
    {
        // xUnit builds a new instance for each test, so every test starts with purchases failing
        // unless it sets Paid itself.
        PhonePlatform.Store.Paid = false;
    }

    /// <summary>The framework from its prefab, then the UI as a scene sets it up.</summary>
    private void Open()
    {
        StartFramework();
        Singleton<UIManager>.Instance.Init();
        Contexts.Init();
    }

    private static Transform View(string name) => GameObject.Find("Canvas").transform.Find(name);
    /// <summary>
    /// The tests assert on Press's bool result; for example, the win test expects false from a
    /// second ad press once the doubled reward has been paid.
    /// </summary>
    private static bool Press(Transform t, string path) => t.Find(path).GetComponent<Button>().Press();
    private static string TextOf(Transform t, string path) => t.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Indexes the product dictionary by id, so an id absent from the data throws
    /// KeyNotFoundException.
    /// </summary>
    private static string Price(string productId) => ZendaRaData.Instance.iapProductDataDictionary[productId].price;

    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        // Each component gets its own child object, so several Text and Image parts can hang off
        // one button object.
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>Records what the store answers.</summary>
    private static List<IapEventArgs> StoreAnswers()
    {
        var answers = new List<IapEventArgs>();
        // The listener is added to the shared event manager and never removed, so it records every
        // IAP answer for the rest of the test; answers[0] is the first one after this call.
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, (s, e) => answers.Add((IapEventArgs)e));
        return answers;
    }

    [Fact]
    public void ShopShowsTheRowsBuysThroughTheStoreAndCloses()
    {
        Open();
        var rows = StrategyGameData.Instance.rechargeDataConfig.rechargeDataList;
        Contexts.Push(new BuyCoinContext());
        var v = View("Shop");
        Assert.Equal("Diamond shop", TextOf(v, "Shop/box_title/Text"));
        // Box i shows row i as "x" plus its diamond count and the row's product price; for
        // example, Boxes[3] is "box1 (5)" and shows row 3.
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal("x" + rows[i].diamondCount, TextOf(v, Boxes[i] + "/Text"));
            Assert.Equal(Price(rows[i].rechargeId), TextOf(v, Boxes[i] + "/Button/Text"));
        }
        var answers = StoreAnswers();
        int diamond = Profile.Diamond;
        // With Paid false the press still returns true. After a Step the store answers failure for
        // row 3's product, diamonds stay unchanged and the same Shop view remains.
        Assert.True(Press(v, Boxes[3] + "/Button"));
        EngineHost.Step();
        Assert.Equal(rows[3].rechargeId, answers[0].iapProductId);
        Assert.False(answers[0].Success);
        Assert.Equal(diamond, Profile.Diamond);
        Assert.Same(v, View("Shop"));

        // With Paid true the same press credits row 3's diamondCount, and the Shop leaves the
        // Canvas after a Step.
        PhonePlatform.Store.Paid = true;
        Press(v, Boxes[3] + "/Button");
        EngineHost.Step();
        Assert.Equal(diamond + rows[3].diamondCount, Profile.Diamond);
        Assert.Null(View("Shop"));
        PhonePlatform.Store.Paid = false;

        // Each push builds a new Shop view instead of reusing a closed one, and the close button
        // removes it after a Step.
        Contexts.Push(new BuyCoinContext());
        var again = View("Shop");
        Assert.NotSame(v, again);
        Press(again, "Button_close");
        EngineHost.Step();
        Assert.Null(View("Shop"));
        Contexts.Push(new BuyCoinContext());
        Assert.NotSame(again, View("Shop"));
        Press(View("Shop"), "Button_close");
        EngineHost.Step();
    }

    [Fact]
    public void FirstPurchaseShowsTheOfferBuysItUnpaidAndCloses()
    {
        Open();
        var offer = StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataList[0];
        Contexts.Push(new FirstPurchaseContext());
        var v = View("FirstPurchase");
        Assert.Equal("x" + offer.diamondCount, TextOf(v, "bg/Diamond"));
        Assert.Equal(Price(offer.iapProductId), TextOf(v, "bg/Button_buy/Text"));
        var answers = StoreAnswers();
        int diamond = Profile.Diamond;
        // Here the failed answer arrives without a Step, and the offer view stays active.
        Assert.True(Press(v, "bg/Button_buy"));
        Assert.Equal(offer.iapProductId, answers[0].iapProductId);
        Assert.False(answers[0].Success);
        Assert.Equal(diamond, Profile.Diamond);
        Assert.True(View("FirstPurchase").gameObject.activeSelf);
        Press(v, "bg/Button_close");
        EngineHost.Step();
        Assert.Null(View("FirstPurchase"));
    }

    [Fact]
    public void WinPaysTheAwardMovesProgressDoublesAfterAnAdAndQuits()
    {
        Open();
        var data = StrategyGameData.Instance;
        data.currentStageId = "1";
        // Stage "1" selects the award; a stage id missing from stageDataDictionary would throw.
        int award = data.stageDataConfig.stageDataDictionary["1"].goldAward;
        int gold = Profile.Gold, ads = Profile.AdsCount;
        Contexts.Push(new WinContext());
        var v = View("WinView");
        // Three Steps let the win screen pay out. By then time is frozen, Gold has grown by the
        // award and progress reads "2".
        EngineHost.Step(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(gold + award, Profile.Gold);
        Assert.Equal("+" + award, TextOf(v, "WinViewBG/bg/CoinNum"));
        Assert.Equal("2", Profile.MainMissionProgress);
        Assert.Equal("Double reward", TextOf(v, "WinViewBG/ButtonWatchADs/Text"));

        // Watching an ad adds one to AdsCount and pays the award again; with an award of 100, Gold
        // grows by 200 in all and the label reads "+200". A second press returns false and shows
        // sprite 2.
        Assert.True(Press(v, "WinViewBG/ButtonWatchADs"));
        Assert.Equal(ads + 1, Profile.AdsCount);
        Assert.Equal(gold + 2 * award, Profile.Gold);
        Assert.Equal("+" + 2 * award, TextOf(v, "WinViewBG/bg/CoinNum"));
        Assert.False(Press(v, "WinViewBG/ButtonWatchADs"));
        Assert.Same(ArcheryGameData.Instance.UISpriteArray.mySprites[2], v.Find("WinViewBG/ButtonWatchADs").GetComponent<Image>().sprite);

        bool home = false;
        // The flag shows the load happens during the quit press itself, with no Step.
        EngineHost.RegisterScene("HomeScene", () => home = true);
        // The mode starts at ChooseModeView, so the asserts show quitting rewrote it to
        // HomeView_Map and restored time scale.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.ChooseModeView;
        Press(v, "WinViewBG/ButtonQuit");
        Assert.True(home);
        Assert.Equal(EnterHomeSceneMode.HomeView_Map, HomeSceneManager.enterHomeSceneMode);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AdButtonTintsSpendsOrAsksForAdsAndLocksAtFullLevel()
    {
        Open();
        var d = StrategyGameData.Instance;
        // The same checks run for a character, a grow row, a weapon and an equip item.
        ZendaRaObject[] objects = { d.characterDataConfig.characterDataDictionary["100"], d.characterGrowDataConfig.characterGrowDataList[0],
            d.weaponConfig.weaponDataList[0], d.equipConfig.equipDataList[0] };
        foreach (var o in objects)
        {
            var go = new GameObject("ButtonAds");
            var btn = go.AddComponent<Button>();
            go.AddComponent<Image>();
            var b = go.AddComponent<ButtonAds>();
            b.adsCoinText = Child<Text>(go, "Cost");
            b.adsText = Child<Text>(go, "Text");
            b.coinImg = Child<Image>(go, "Coin");
            int done = 0;
            b.Init(o, () => done++);
            // The cost shows adsNeed in red while the bank is short. Setting AdsCount to adsNeed
            // turns both texts green with no refresh call, so the button follows profile changes.
            Assert.Equal(o.adsNeed.ToString(), b.adsCoinText.text);
            Assert.Equal(Color.red, b.adsCoinText.color);
            Profile.AdsCount = o.adsNeed;
            Assert.Equal(Color.green, b.adsCoinText.color);
            Assert.Equal(Color.green, b.adsText.color);

            // With enough views banked, a press spends them (adsNeed - adsNeed = 0), calls the
            // callback once and turns the text red.
            Assert.True(btn.Press());
            Assert.Equal(0, Profile.AdsCount);
            Assert.Equal(1, done);
            Assert.Equal(Color.red, b.adsText.color);
            // A press with no views does not call the callback. Instead it opens the tip with its
            // ads button shown, which is popped before the next object.
            btn.Press();
            Assert.Equal(1, done);
            Assert.Equal("Not enough ad views. Watch an ad?", TextOf(View("CommonTipView"), "bg/bg/decribe"));
            Assert.True(View("CommonTipView").Find("bg/Button_ads").gameObject.activeSelf);
            Contexts.Pop();

            // Init with the third argument true locks the button: it is disabled, shows sprite 0
            // and hides the cost.
            b.Init(o, null, true);
            Assert.False(btn.enabled);
            Assert.Same(ArcheryGameData.Instance.UISpriteArray.mySprites[0], btn.image.sprite);
            Assert.False(b.adsCoinText.gameObject.activeSelf);
        }
    }

    [Fact]
    public void AdProgressCountsOwnOrBankedViews()
    {
        Open();
        var go = new GameObject("ButtonAdsProgress");
        var btn = go.AddComponent<Button>();
        var p = go.AddComponent<ButtonAdsProgress>();
        p.progressBar = go.AddComponent<Image>();
        p.progressText = Child<Text>(go, "Text");
        // With privateAds true, the weapon counts its own finished views.
        var own = new WeaponData { adsNeed = 4, privateAds = true };
        int finished = 0;
        p.Init(own, () => finished++);
        Assert.Equal("0/4", p.progressText.text);
        // One press sets AdsFinished to 1 and also adds 1 to the bank. The text reads "1/4", the
        // fill is 1/4 = 0.25 and the callback runs once.
        Assert.True(btn.Press());
        Assert.Equal(1, own.AdsFinished);
        Assert.Equal(1, Profile.AdsCount);
        Assert.Equal("1/4", p.progressText.text);
        Assert.Equal(0.25f, p.progressBar.fillAmount);
        Assert.Equal(1, finished);

        // The equip item counts banked views instead. Its text starts at the bank's 1; after a
        // press its own AdsFinished stays 0, while the bank and text reach 2 and the fill becomes
        // 2/adsNeed.
        var banked = StrategyGameData.Instance.equipConfig.equipDataList[0];
        p.Init(banked, () => finished++);
        Assert.Equal("1/" + banked.adsNeed, p.progressText.text);
        btn.Press();
        Assert.Equal(0, banked.AdsFinished);
        Assert.Equal(2, Profile.AdsCount);
        Assert.Equal("2/" + banked.adsNeed, p.progressText.text);
        Assert.Equal(2f / banked.adsNeed, p.progressBar.fillAmount);
        Assert.Equal(2, finished);
    }

    [Fact]
    public void AdCounterShowsTheBankAndWatchesAnAd()
    {
        Open();
        var go = new GameObject("AdsDisplay");
        var a = go.AddComponent<AdsDisplay>();
        a.coinText = Child<Text>(go, "Text");
        a.watchAdsBtn = go.AddComponent<Button>();
        // The Step lets the display start and show the bank, which is "0" here.
        EngineHost.Step();
        Assert.Equal("0", a.coinText.text);
        int posted = 0;
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.WATCHADS_END, (s, e) => posted++);
        // A press adds one view and posts WATCHADS_END once. Later changes to AdsCount show with
        // no Step.
        Assert.True(a.watchAdsBtn.Press());
        Assert.Equal(1, Profile.AdsCount);
        Assert.Equal(1, posted);
        Assert.Equal("1", a.coinText.text);
        Profile.AdsCount = 7;
        Assert.Equal("7", a.coinText.text);
    }

    [Fact]
    public void PaidPurchasesCreditTheRowOfTheirProductInEverySlotAndTheOffer()
    {
        Open();
        var rows = StrategyGameData.Instance.rechargeDataConfig.rechargeDataList;
        PhonePlatform.Store.Paid = true;
        // Each box i credits row i's diamondCount. A paid purchase removes the Shop, so it is
        // pushed again each round.
        for (int i = 0; i < 6; i++)
        {
            int diamond = Profile.Diamond;
            Contexts.Push(new BuyCoinContext());
            Press(View("Shop"), Boxes[i] + "/Button");
            EngineHost.Step();
            Assert.Equal(diamond + rows[i].diamondCount, Profile.Diamond);
            Assert.Null(View("Shop"));
        }
        int before = Profile.Diamond;
        Contexts.Push(new FirstPurchaseContext());
        Press(View("FirstPurchase"), "bg/Button_buy");
        EngineHost.Step();
        Assert.Equal(before + StrategyGameData.Instance.firstPurchaseDataConfig.FirstPurchaseDataList[0].diamondCount, Profile.Diamond);
        Assert.Null(View("FirstPurchase"));
    }

    [Fact]
    public void WinOnlyMovesProgressFromTheFurthestStageAndClearsOnTheLast()
    {
        Open();
        var data = StrategyGameData.Instance;
        // With progress at "3", winning stage "1" leaves progress unchanged and ClearanceStage
        // unset, read as 0.
        Profile.MainMissionProgress = "3";
        data.currentStageId = "1";
        Contexts.Push(new WinContext());
        Assert.Equal("3", Profile.MainMissionProgress);
        Assert.Equal(0, PlayerPrefs.GetInt("ClearanceStage", 0));
        // The win context is popped so the next win starts from an empty stack.
        Contexts.Pop();
        // Winning stage "3" while progress is "3" keeps progress at "3" and sets ClearanceStage to
        // 1.
        data.currentStageId = "3";
        Contexts.Push(new WinContext());
        Assert.Equal("3", Profile.MainMissionProgress);
        Assert.Equal(1, PlayerPrefs.GetInt("ClearanceStage", 0));
    }
}
