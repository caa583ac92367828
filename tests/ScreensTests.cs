/*
 * Drives the game's screens through their buttons in a started framework and checks what each
 * press changes: time scale, music and sound state, scene loads, profile counters and which views
 * are under the Canvas. Each test first calls Open, then pushes contexts on the shared context
 * manager and reads the resulting views back by name. A view that is null has left the Canvas,
 * while an inactive one is only hidden. EngineHost.Step advances the engine where a change lands
 * on a later frame, such as a scene load or a view being removed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class ScreensTests : GameTest
{
    /// <summary>
    /// Re-read on every access rather than cached, so after EngineHost.Reset and a second Open it
    /// returns whatever instance the singleton then holds.
    /// </summary>
    private static ContextManager Contexts => Singleton<ContextManager>.Instance;

    /// <summary>The framework from its prefab, then the UI as a scene sets it up.</summary>
    private void Open()
    {
        // The framework must be started before the UI manager and context manager are initialized;
        // every test relies on these three calls running in this order.
        StartFramework();
        Singleton<UIManager>.Instance.Init();
        Contexts.Init();
    }

    /// <summary>
    /// Transform.Find with a plain name searches only the Canvas's direct children. It returns null
    /// once the view is gone, and GameObject.Find throws here if no active Canvas exists.
    /// </summary>
    private static Transform View(string name) => GameObject.Find("Canvas").transform.Find(name);
    /// <summary>
    /// Checks activeSelf, so it is false both for a missing view and for a deactivated one.
    /// </summary>
    private static bool Showing(string name) => View(name) != null && View(name).gameObject.activeSelf;
    /// <summary>
    /// Invokes the listeners directly, bypassing the button's interactable state.
    /// </summary>
    private static void Click(Transform t, string path) => t.Find(path).GetComponent<Button>().onClick.Invoke();
    private static string TextOf(Transform t, string path) => t.Find(path).GetComponent<Text>().text;
    private static bool Active(Transform t, string path) => t.Find(path).gameObject.activeSelf;

    /// <summary>A counter's text and button, on objects as a screen holds them.</summary>
    private static (Text, Button) CounterParts(GameObject go)
    {
        // The Text sits on a child object and the Button on the counter itself; the returned tuple
        // is deconstructed straight into the display's fields before the first Step.
        var text = new GameObject("Text").AddComponent<Text>();
        text.transform.SetParent(go.transform);
        return (text, go.AddComponent<Button>());
    }

    [Fact]
    public void PauseMenuPausesTogglesMusicAndSoundClosesAndExits()
    {
        Open();
        var audio = AudioManager.Instance;
        // Music must be playing so the first music press has something to stop.
        audio.PlayMusic(MusicType.fightbg);
        // The push freezes time at once, with no Step needed.
        Contexts.Push(new PauseContext());
        Assert.Equal(0, Time.timeScale);
        var v = View("PauseView");
        Click(v, "box_2/Button_music");
        Assert.False(audio.musicSource.isPlaying);
        Assert.True(Active(v, "box_2/Button_music/musicOff") && !Active(v, "box_2/Button_music/musicOn"));
        Assert.Equal("Music off", TextOf(v, "box_2/Button_music/Text"));
        Click(v, "box_2/Button_music");
        Assert.True(audio.musicSource.isPlaying);
        Assert.True(Active(v, "box_2/Button_music/musicOn") && !Active(v, "box_2/Button_music/musicOff"));
        Assert.Equal("Music on", TextOf(v, "box_2/Button_music/Text"));
        // The tone count is taken before sound is switched off; an unchanged count afterwards
        // shows that switching sound off plays no click.
        int tones = audio.toneSource.PlayedClips.Count;
        Click(v, "box_2/Button_sound");
        Assert.Equal(tones, audio.toneSource.PlayedClips.Count);
        Assert.Equal("Sound off", TextOf(v, "box_2/Button_sound/Text"));
        // Music is switched off again so that both choices are off going into the restart.
        Click(v, "box_2/Button_music");

        // a restart keeps both choices
        EngineHost.Reset(dataPath);
        Open();
        audio = AudioManager.Instance;
        Contexts.Push(new PauseContext());
        v = View("PauseView");
        Assert.True(Active(v, "box_2/Button_music/musicOff") && Active(v, "box_2/Button_sound/soundOff"));
        Click(v, "box_2/Button_sound");
        Assert.True(Active(v, "box_2/Button_sound/soundOn"));
        // Once sound is back on, UI_Click is the last tone played.
        Assert.Equal("UI_Click", audio.toneSource.PlayedClips[^1].name);

        // Close restores time scale immediately, but the view only leaves the Canvas after a Step.
        Click(v, "box_2/Button_close");
        Assert.Equal(1, Time.timeScale);
        EngineHost.Step();
        Assert.Null(View("PauseView"));
        Contexts.Push(new PauseContext());
        Click(View("PauseView"), "box_2/Button_continue");
        Assert.Equal(1, Time.timeScale);

        // The empty setup lets the suggestion button's scene load complete on the next Step.
        EngineHost.RegisterScene("HomeScene", () => { });
        StrategyGameData.Instance.currentGameMode = GameMode.Normal;
        // The mode starts at HomeView_Map, so the later assert shows the button rewrote it to
        // ChooseModeView.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        Contexts.Push(new PauseContext());
        Click(View("PauseView"), "box_2/Button_suggestion");
        EngineHost.Step();
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Equal(EnterHomeSceneMode.ChooseModeView, HomeSceneManager.enterHomeSceneMode);
        Assert.Equal(1, Time.timeScale);

        // After the scene load, the UI and context managers are set up again as Open does, without
        // restarting the framework.
        Singleton<UIManager>.Instance.Init();
        Contexts.Init();
        // In Endless mode the same button stays in the scene and opens a tip flagged
        // isEndlessAccounts with text key 1037.
        StrategyGameData.Instance.currentGameMode = GameMode.Endless;
        Contexts.Push(new PauseContext());
        Click(View("PauseView"), "box_2/Button_suggestion");
        Assert.True(Showing("CommonTipView") && CommonTipContext.Instance.isEndlessAccounts);
        Assert.Equal(LTLocalization.GetText("1037"), TextOf(View("CommonTipView"), "bg/bg/decribe"));
    }

    [Fact]
    public void FailScreenQuitLoadsTheHomeScene()
    {
        Open();
        EngineHost.RegisterScene("HomeScene", () => { });
        // The summary context shows FailView. Its quit button loads HomeScene, which becomes the
        // active scene only after a Step.
        Contexts.Push(new SummaryContext());
        Click(View("FailView"), "BG/ButtonQuit");
        EngineHost.Step();
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TipDialogShowsItsTextAndEachButtonDoesItsPart()
    {
        Open();
        Contexts.Push(new CommonTipContext("1037"));
        var tip = View("CommonTipView");
        Assert.Equal(LTLocalization.GetText("1037"), TextOf(tip, "bg/bg/decribe"));
        Click(tip, "bg/Button_cancel");
        Assert.False(Showing("CommonTipView"));

        // The tip transform found earlier is reused here, so a new push shows the same view object
        // again.
        Contexts.Push(new CommonTipContext("1037"));
        Click(tip, "bg/Button_confirm");
        Assert.True(Showing("AcitivityView") && !Showing("CommonTipView"));
        Click(View("AcitivityView"), "bg/Button_close");
        Assert.False(Showing("AcitivityView") || Showing("CommonTipView"));

        // With the second argument true, the ads button replaces confirm; pressing it adds one to
        // AdsCount and closes the tip.
        Contexts.Push(new CommonTipContext("20", true));
        Assert.True(Active(tip, "bg/Button_ads") && !Active(tip, "bg/Button_confirm"));
        int ads = StrategyGameData.Instance.profile.AdsCount;
        Click(tip, "bg/Button_ads");
        Assert.Equal(ads + 1, StrategyGameData.Instance.profile.AdsCount);
        Assert.False(Showing("CommonTipView"));

        // With the fourth argument true, confirm opens the Shop instead of the activity view.
        Contexts.Push(new CommonTipContext("13", false, false, true));
        Click(tip, "bg/Button_confirm");
        Assert.True(Showing("Shop") && !Showing("CommonTipView"));
    }

    [Fact]
    public void ActivityExchangesDiamondsForAPrizeOrOpensTheNoDiamondTip()
    {
        Open();
        var profile = StrategyGameData.Instance.profile;
        // A hand-built coin counter; after the Step, its button opens the activity view.
        var coin = new GameObject("Coin").AddComponent<CoinDisplay>();
        (coin.coinText, coin.coinBtn) = CounterParts(coin.gameObject);
        EngineHost.Step();
        coin.coinBtn.onClick.Invoke();
        var activity = View("AcitivityView");
        // An exchange costs 50 diamonds. The confirm view's left button cancels back to the
        // activity view.
        Assert.Equal("50", TextOf(activity, "bg/Button_exchange/Text"));
        Click(activity, "bg/Button_exchange");
        var confirm = View("AcitivityConfirmView");
        Click(confirm, "bg/Button_left");
        Assert.True(Showing("AcitivityView") && !Showing("AcitivityConfirmView"));

        // 60 diamonds cover one exchange: 60 - 50 leaves 10, which is too few for a second.
        profile.Diamond = 60;
        int gold = profile.Gold;
        Click(activity, "bg/Button_exchange");
        Click(confirm, "bg/Button_right");
        Assert.Equal(10, profile.Diamond);
        int prize = profile.Gold - gold;
        // The prize lies in [100,200) or [300,500). A prize below 200 shows coin_small, otherwise
        // coin_big.
        Assert.True(prize >= 100 && prize < 200 || prize >= 300 && prize < 500);
        var congratulation = View("CongratulationView");
        Assert.Equal("+" + prize, TextOf(congratulation, "bg/Text"));
        Assert.Equal(prize < 200 ? "coin_small" : "coin_big", congratulation.Find("bg/Image").GetComponent<Image>().sprite.name);
        Click(congratulation, "bg/Button_close");
        Assert.True(Showing("AcitivityView") && !Showing("AcitivityConfirmView") && !Showing("CongratulationView"));

        // With only 10 diamonds nothing is spent or won. The no-diamond tip replaces the confirm
        // view, and its confirm opens the Shop.
        Click(activity, "bg/Button_exchange");
        Click(confirm, "bg/Button_right");
        Assert.Equal(10, profile.Diamond);
        Assert.Equal(gold + prize, profile.Gold);
        Assert.True(Showing("NoDiamondTipView") && !Showing("AcitivityConfirmView"));
        Click(View("NoDiamondTipView"), "bg/Button_confirm");
        Assert.True(Showing("Shop"));
    }

    [Fact]
    public void CountersFollowTheProfileAndTheDiamondButtonOpensTheShop()
    {
        Open();
        var profile = StrategyGameData.Instance.profile;
        var coin = new GameObject("Coin").AddComponent<CoinDisplay>();
        (coin.coinText, coin.coinBtn) = CounterParts(coin.gameObject);
        var diamond = new GameObject("Diamond").AddComponent<DiamondDisplay>();
        (diamond.diamondText, diamond.diamondBtn) = CounterParts(diamond.gameObject);
        // The Step lets both displays start and show current values. Later changes to Gold and
        // Diamond update the texts with no further Step.
        EngineHost.Step();
        Assert.Equal(profile.Gold.ToString(), coin.coinText.text);
        Assert.Equal(profile.Diamond.ToString(), diamond.diamondText.text);
        profile.Gold += 25;
        profile.Diamond -= 7;
        Assert.Equal(profile.Gold.ToString(), coin.coinText.text);
        Assert.Equal(profile.Diamond.ToString(), diamond.diamondText.text);
        diamond.diamondBtn.onClick.Invoke();
        Assert.True(Showing("Shop"));
    }

    [Fact]
    public void PushPausesBeforeEnteringAndPopExitsBeforeResumingEvenWhenResumePops()
    {
        Open();
        // Pushing pauses the view below, hiding the activity view while the tip shows.
        Contexts.Push(new AcitivityContext());
        Contexts.Push(new CommonTipContext("1037"));
        Assert.True(Showing("CommonTipView") && !Showing("AcitivityView"));
        // the same view under and over: it ends shown only if OnPause comes before OnEnter
        Contexts.Push(new CommonTipContext("13"));
        Assert.True(Showing("CommonTipView"));
        Assert.Equal(LTLocalization.GetText("13"), TextOf(View("CommonTipView"), "bg/bg/decribe"));
        // Only two children exist, the activity view and one tip view, so the second tip push
        // reuses that view rather than adding one.
        Assert.Equal(2, GameObject.Find("Canvas").transform.childCount);
        // OnExit hides the top tip, the tip below resumes and pops itself, then the activity resumes
        Contexts.Pop();
        Assert.True(Showing("AcitivityView") && !Showing("CommonTipView"));
        // The last pop exits the activity view with nothing below it left to resume.
        Contexts.Pop();
        Assert.False(Showing("AcitivityView"));
    }
}
