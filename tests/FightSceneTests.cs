/*
 * Drives the fight scene end to end through the engine host. Start registers the scene builders,
 * starts the framework, chooses the mode and stage, then loads the scene. Tests then step frames,
 * place touches or invoke buttons found under Canvas. Load refreshes the data, fight and loader
 * fields from the scene's singletons, so a reload in mid-test rebinds them. RunUntil caps every
 * wait at a frame count, so a condition that never comes true fails the test instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class FightSceneTests : GameTest
{
    private StrategyGameData data;
    private FightSceneManager fight;
    private CharacterLoader loader;

    /// <summary>
    /// As the start does: the scenes registered, the framework, the mode and stage, the scene loaded.
    /// </summary>
    private void Start(bool endless = false, string scene = "FightScene", Action<StrategyGameData> before = null)
    {
        // Both scene names use one builder, so a test can load either.
        EngineHost.RegisterScene("FightScene", FightSceneBuilder.Build);
        EngineHost.RegisterScene("FightScene_Test", FightSceneBuilder.Build);
        StartFramework();
        data = StrategyGameData.Instance;
        data.currentGameMode = endless ? GameMode.Endless : GameMode.Normal;
        // Endless mode draws a random endless stage; normal mode plays the saved mission progress.
        data.currentStageId = endless ? data.stageDataConfig.RandomAEndlessStage() : data.profile.MainMissionProgress;
        // Runs after the stage is chosen and before the scene loads, so its data changes are what
        // the scene sees when it sets up.
        before?.Invoke(data);
        Load(scene);
    }

    private void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // One step lets the scene's objects start up before their singletons are read.
        EngineHost.Step();
        fight = FightSceneManager.Instance;
        loader = CharacterLoader.Instance;
    }

    private static void RunUntil(Func<bool> done, int frames = 1800)
    {
        // The condition is tested before each step, so one already true costs no frame; the
        // default ceiling is 1800 frames.
        for (int i = 0; !done(); i++)
        {
            Assert.True(i < frames, "timed out");
            EngineHost.Step();
        }
    }

    /// <summary>
    /// View gives null for a missing path and Shown allows for that; Text and Click assume the view
    /// and child both exist.
    /// </summary>
    private static Transform View(string name) => GameObject.Find("Canvas/" + name)?.transform;
    private static bool Shown(string name) => View(name) != null && View(name).gameObject.activeSelf;
    private static string Text(string view, string path) => View(view).Find(path).GetComponent<Text>().text;
    private static void Click(string view, string path) => View(view).Find(path).GetComponent<Button>().onClick.Invoke();

    private Character Opponent()
    {
        // The enemy base is entry 0 of the opponent list (the panel test leaves it alone there),
        // so this waits for the first spawned opponent.
        RunUntil(() => loader.OpponentTeamList.Count > 1);
        return loader.OpponentTeamList[1];
    }

    private void Touch(string button)
    {
        // Places one touch at the screen point of the button's collider; it stays held over later
        // steps until SetTouches is called with none.
        EngineHost.SetTouches(Camera.main.WorldToScreenPoint(View("FightView").Find(button + "/Collider").position));
    }

    [Fact]
    public void AStageFightSetsUpBasesEnergyHudBackgroundCameraGuideAndWaves()
    {
        Start(before: d => d.fightCandidateConfig.FightCandidateList = new List<string> { "100", "200" });
        // Stage 1 gives a player base of 1200, an enemy base of 500 and a starting energy of 50.
        Assert.Equal(1200, fight.playerBase.MaxBlood);
        Assert.Equal(500, fight.enemyBase.MaxBlood);
        Assert.Equal(50, fight.CurrentMp);
        Assert.True(Shown("FightView"));
        Assert.True(View("FightView").Find("normal").gameObject.activeSelf);
        Assert.False(View("FightView").Find("endless").gameObject.activeSelf);
        Assert.Equal("50", Text("FightView", "normal/box_energy/Text"));
        // The combat bar lists the stored candidates in reverse order, with one box_combat child
        // per candidate.
        Assert.Equal(new[] { "200", "100" }, FightView.Instance.combatPlayerList);
        Assert.Equal(2, View("FightView").Find("box_combat").childCount);
        var bg = GameObject.Find("BGRoot").transform;
        var bg1 = GameObject.Find("BGRoot1").transform;
        // The first background root shows only BG1; the second hides BG0 and shows exactly one of
        // BG1 and BG2, so either is accepted.
        Assert.True(bg.Find("BG1").gameObject.activeSelf && !bg.Find("BG2").gameObject.activeSelf && !bg1.Find("BG0").gameObject.activeSelf);
        Assert.NotEqual(bg1.Find("BG1").gameObject.activeSelf, bg1.Find("BG2").gameObject.activeSelf);
        Assert.Equal(fight.Player.transform.position.x, Camera.main.transform.position.x);
        Assert.NotNull(fight.GetComponent<GuideManager>());
        // At start the opponent list holds the enemy base plus one opponent.
        Assert.Equal(2, loader.OpponentTeamList.Count);
    }

    [Fact]
    public void TouchesOnTheMoveButtonsMoveTheHeroAndTheCameraFollowsWithinTheBases()
    {
        Start();
        var hero = fight.Player.transform;
        float x = hero.position.x;
        Touch("right_move");
        // Thirty frames of held touch move the hero right, and the camera's x equals the hero's.
        EngineHost.Step(30);
        Assert.True(hero.position.x > x);
        Assert.Equal(hero.position.x, Camera.main.transform.position.x);
        x = hero.position.x;
        Touch("left_move");
        EngineHost.Step(30);
        Assert.True(hero.position.x < x);
        // Clearing touches takes one step to register, so the position is read after it and must
        // not change over thirty more frames.
        EngineHost.SetTouches();
        EngineHost.Step();
        x = hero.position.x;
        EngineHost.Step(30);
        Assert.Equal(x, hero.position.x);
        Touch("left_move");
        // Three hundred frames of leftward movement take the hero past the player base, but the
        // camera stops at the base's x.
        EngineHost.Step(300);
        Assert.True(hero.position.x < fight.playerBasePosition.x);
        Assert.Equal(fight.playerBasePosition.x, Camera.main.transform.position.x);
    }

    [Fact]
    public void TheStrengthBarShowsWhileTheHeroDrawsAndFollowsTheCharge()
    {
        Start();
        var bar = fight.Player.transform.Find("Canvas/strenghdown").gameObject;
        bool shownAtShot = true;
        // shownAtShot records the bar's state when ARCHERY_SHOOT_OUT posts; it starts true, so the
        // final wait ends only once a shot fires with the bar hidden.
        EventHandler shot = (s, e) => shownAtShot = bar.activeSelf;
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.ARCHERY_SHOOT_OUT, shot);
        RunUntil(() => bar.activeSelf);
        EngineHost.Step(20);
        float progress = fight.Player.PlayerController.CurrentSaveProgress;
        // The fill may lag the progress read after the step by up to 0.02, but never exceeds it.
        Assert.InRange(bar.transform.Find("strenghup").GetComponent<Image>().fillAmount, progress - 0.02f, progress);
        RunUntil(() => !shownAtShot);
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.ARCHERY_SHOOT_OUT, shot);
    }

    [Fact]
    public void ACombatItemSummonsItsAllyWhenTheEnergyCoversItAndKillsGiveEnergy()
    {
        Start();
        // A summon costs 20 energy: 50 becomes 30, and the player team grows from base and hero to
        // 3.
        Click("FightView", "box_combat/combat_player(Clone)");
        Assert.Equal(3, loader.PlayerTeamList.Count);
        Assert.Equal(30, fight.CurrentMp);
        Assert.Equal("30", Text("FightView", "normal/box_energy/Text"));
        // At 19, below the cost of 20, the click neither summons nor spends.
        fight.CurrentMp = 19;
        Click("FightView", "box_combat/combat_player(Clone)");
        Assert.Equal(3, loader.PlayerTeamList.Count);
        Assert.Equal(19, fight.CurrentMp);
        // A kill gives 10 energy, so 19 becomes 29 and the label follows.
        Opponent().SwitchToDeathMovement(true);
        Assert.Equal(29, fight.CurrentMp);
        Assert.Equal("29", Text("FightView", "normal/box_energy/Text"));
    }

    [Fact]
    public void TheEnemyBaseFallingOpensTheWinScreenOnceAfterADelay()
    {
        Start();
        fight.enemyBase.Hurt(fight.enemyBase.Hp);
        // The win screen appears between 1.4 and 1.6 seconds after the base falls.
        EngineHost.RunFor(1.4f);
        Assert.False(Shown("WinView"));
        EngineHost.RunFor(0.2f);
        Assert.True(Shown("WinView"));
        // Once the fight is won, losing the hero within two seconds must not open the fail screen.
        fight.Player.Hurt(fight.Player.Hp);
        EngineHost.RunFor(2);
        Assert.False(Shown("FailView"));
        // Ending the fight stores GUIDE_IS_OVER in PlayerPrefs.
        Assert.True(PlayerPrefs.HasKey(KeyCenter.GUIDE_IS_OVER));
    }

    [Fact]
    public void TheHeroOrThePlayerBaseFallingOpensTheFailScreenAndTheGuideIsOver()
    {
        Start();
        fight.Player.Hurt(fight.Player.Hp);
        EngineHost.RunFor(1.6f);
        Assert.True(Shown("FailView"));
        // After a loss, the reloaded scene has no GuideManager, so a failed fight also ends the
        // guide.
        Load("FightScene");
        Assert.Null(fight.GetComponent<GuideManager>());
        // The player base falling is a second way into the same fail screen.
        fight.playerBase.Hurt(fight.playerBase.Hp);
        EngineHost.RunFor(1.6f);
        Assert.True(Shown("FailView"));
    }

    [Fact]
    public void ThePauseButtonOpensThePauseMenu()
    {
        Start();
        Click("FightView", "Button_stop");
        Assert.True(Shown("PauseView"));
        // Pausing sets timeScale to 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AnEndlessRunCountsKillsAndDropsAndEndsOnTheStatsScreenWithANewRecord()
    {
        // The recorded leaderboard scores are cleared so that only this run's submission is
        // counted.
        PhonePlatform.Leaderboard.Scores.Clear();
        Start(endless: true);
        // In this data the random endless pick yields 901.
        Assert.Equal("901", data.currentStageId);
        Assert.False(View("FightView").Find("normal").gameObject.activeSelf);
        // Endless mode uses its own HUD branch and starts energy at 80.
        Assert.Equal("80", Text("FightView", "endless/box_energy/Text"));
        int gold = data.profile.Gold, diamond = data.profile.Diamond;
        // One kill now, then a wait for two more opponents (the list counts the base as well),
        // whom KillAllOpponent removes: three kills in all.
        Opponent().SwitchToDeathMovement(true);
        RunUntil(() => loader.OpponentTeamList.Count == 3);
        fight.KillAllOpponent();
        EngineHost.Step();
        // Energy reaches 115 after three kills; the run's 20 gold and 1 diamond show on the HUD
        // and are added to the profile straight away.
        Assert.Equal("115", Text("FightView", "endless/box_energy/Text"));
        Assert.Equal("20", Text("FightView", "endless/box_gold/Text"));
        Assert.Equal("1", Text("FightView", "endless/box_diamond/Text"));
        Assert.Equal("Kills:   3", Text("FightView", "endless/killEnemyCount"));
        Assert.Equal((gold + 20, diamond + 1), (data.profile.Gold, data.profile.Diamond));
        // In endless mode, losing the player base ends the run on StatsView.
        fight.playerBase.Hurt(fight.playerBase.Hp);
        EngineHost.RunFor(1.6f);
        Assert.True(Shown("StatsView"));
        Assert.Equal(("3", "20", "1"), (Text("StatsView", "bg/txt_scoretitle/txt_score"), Text("StatsView", "bg/img_reward/img_coin/Text"), Text("StatsView", "bg/img_reward/img_diamond/Text")));
        // With no stored high score, 3 becomes the record and is submitted once.
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(new[] { 3 }, PhonePlatform.Leaderboard.Scores);
        // The stats screen stops time, and going back to HomeScene restores timeScale to 1.
        Assert.Equal(0, Time.timeScale);
        Click("StatsView", "bg/btn_makesure");
        EngineHost.Step();
        Assert.Equal("HomeScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheTestPanelWaitsForItsFrameworkAndDrivesTheFight()
    {
        EngineHost.RegisterScene("FightScene_Test", FightSceneBuilder.Build);
        // The mode is set on the data asset before any framework exists, because this scene
        // creates its own framework.
        Resources.Load<StrategyGameData>("Data/StrategyGameData").currentGameMode = GameMode.Normal;
        Load("FightScene_Test");
        // Right after the load there is no hero yet; the panel appears only once the framework has
        // reported.
        Assert.Null(fight.Player);
        RunUntil(() => Shown("FightViewTest"));
        // Exactly one framework object ends up in the scene.
        Assert.Equal(1, EngineHost.SceneObjects.Count(g => g.GetComponent<ZendaRaFramework>() != null));
        Assert.Equal(new[] { "100" }, StrategyGameData.Instance.fightCandidateConfig.FightCandidateList);
        var panel = View("FightViewTest").GetComponent<FightViewTest>();
        EngineHost.Step(45);
        Assert.Equal("50", panel.mpText.text);
        var bow = StrategyGameData.Instance.weaponConfig.weaponDataDictionary["1"];
        Assert.Equal("7", panel.zhujuexuli.text);
        // zhujuexuli shows the current shot speed: progress times (throwSpeed_max −
        // throwSpeed_min) plus throwSpeed_min, cut to an int, which is 7 here.
        Assert.Equal(7, (int)(fight.Player.PlayerController.CurrentSaveProgress * (bow.throwSpeed_max - bow.throwSpeed_min) + bow.throwSpeed_min));
        panel.timeScaleSlider.value = 2;
        // The slider drives Time.timeScale and the label, which shows one decimal place.
        Assert.Equal((2f, "时间加速: x2.0"), (Time.timeScale, panel.timeScaleText.text));
        panel.timeScaleSlider.value = 1;
        // Entering stage 3 jumps to that stage; 0.6 seconds later the enemy base has stage 3's 900
        // hp.
        panel.stageIdInputField.EndEdit("3");
        EngineHost.RunFor(0.6f);
        Assert.Equal(900, fight.enemyBase.MaxBlood);
        // The same panel stays through the jump, showing the new stage and its energy.
        Assert.Single(EngineHost.SceneObjects, g => g.GetComponent<FightViewTest>() != null);
        Assert.Same(panel, View("FightViewTest").GetComponent<FightViewTest>());
        Assert.Equal(("跳关(当前: 3)", "60"), (panel.stageIdText.text, panel.mpText.text));
        panel.stageIdInputField.EndEdit("9");
        // An unknown stage id replaces the input text with a fixed message.
        Assert.Equal("不存在", panel.stageIdInputField.text);
        panel.goldInputField.EndEdit("999");
        panel.diamondInputField.EndEdit("77");
        // The gold and diamond fields write straight into the profile.
        Assert.Equal((999, 77), (StrategyGameData.Instance.profile.Gold, StrategyGameData.Instance.profile.Diamond));
        // Two summoned allies and one spawned opponent are then cleared by the kill buttons, which
        // spare both bases and the hero.
        loader.SummonPlayer("100");
        loader.SummonPlayer("100");
        Opponent();
        panel.killPlayerButton.onClick.Invoke();
        panel.KILLOpponentButton.onClick.Invoke();
        Assert.Equal(new[] { fight.playerBase, fight.Player }, loader.PlayerTeamList);
        Assert.Equal(new[] { fight.enemyBase }, loader.OpponentTeamList);
        panel.showLine.onClick.Invoke();
        // showLine toggles the seven ground sliders: the first press hides all of them and the
        // second shows all seven.
        Assert.All(panel.groundSliders, s => Assert.False(s.gameObject.activeSelf));
        panel.showLine.onClick.Invoke();
        Assert.Equal(7, panel.groundSliders.Count(s => s.gameObject.activeSelf));
        fight.enemyBase.Hurt(1);
        // The notification text changes on damage to the base, on a win, and when a GAME_FAIL
        // event is posted.
        Assert.Equal("基地正在被攻击", panel.notification.text);
        fight.enemyBase.Hurt(fight.enemyBase.Hp);
        EngineHost.RunFor(1.6f);
        Assert.Equal("战斗胜利", panel.notification.text);
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GAME_FAIL, this, EventArgs.Empty);
        Assert.Equal("战斗失败", panel.notification.text);
    }

    [Fact]
    public void EndlessRulesATieSubmitsNothingAndThePauseExitGoesThroughTheTipDialog()
    {
        // A stored high score of 1 and a single kill make a tie, so nothing is saved and nothing
        // reaches the leaderboard.
        PhonePlatform.Leaderboard.Scores.Clear();
        PlayerPrefs.SetInt("HighScore", 1);
        Start(endless: true);
        Opponent().SwitchToDeathMovement(true);
        Click("FightView", "Button_stop");
        // Leaving from the pause menu goes through CommonTipView before StatsView.
        Click("PauseView", "box_2/Button_suggestion");
        Assert.True(Shown("CommonTipView"));
        Click("CommonTipView", "bg/Button_confirm");
        // Confirming opens StatsView without creating an AcitivityView under Canvas.
        Assert.True(Shown("StatsView") && GameObject.Find("Canvas").transform.Find("AcitivityView") == null);
        Assert.Equal("1", Text("StatsView", "bg/txt_scoretitle/txt_score"));
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.Empty(PhonePlatform.Leaderboard.Scores);
    }
}
