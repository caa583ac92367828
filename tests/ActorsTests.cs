using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The fight's actors, in a fight set up as FightSceneManager.Init sets one up.
/// </summary>
public class ActorsTests : GameTest
{
    private CharacterLoader loader;
    private Character playerBase, enemyBase, hero;
    /// <summary>
    /// Every posted event as a (type, sender) pair, in the order posted; Posted searches it.
    /// </summary>
    private readonly List<(XJEventType type, object sender)> events = new List<(XJEventType, object)>();

    public ActorsTests()
    {
        StartFramework();
        // Each listener captures its own loop value of type, because a foreach variable is new on
        // each pass, so every entry names the event that was actually posted.
        foreach (XJEventType type in Enum.GetValues(typeof(XJEventType)))
            Singleton<XJEventManager>.Instance.AddListener(type, (s, e) => events.Add((type, s)));
        // What the fight scene holds: the bases with their blood panels, and the manager object.
        var layout = new GameObject("Normal").transform;
        playerBase = Base(layout, "PlayerBase", -8);
        enemyBase = Base(layout, "EnemyBase", 8);
        loader = new GameObject("FightSceneManager").AddComponent<CharacterLoader>();
        loader.groundBornPosition = new[] { new Vector3(7, -1.8f, 0), new Vector3(7.4f, -1.8f, 0), new Vector3(7.8f, -1.8f, 0), new Vector3(8.2f, -1.8f, 0) };
        loader.skyBornPosition = new[] { new Vector3(7, 1, 0), new Vector3(7.5f, 2, 0), new Vector3(8, 3, 0) };
    }

    private static Character Base(Transform layout, string name, float x)
    {
        var go = new GameObject(name);
        // Parents without keeping world position, so the local x becomes the world x while layout
        // sits at the origin; a test expects the enemy base at x 8.
        go.transform.SetParent(layout, false);
        go.transform.localPosition = new Vector3(x, -1.6f, 0);
        // The BloodPanel and its bar and HUD are added before the Character, so they already exist
        // when the Character component is attached.
        var panel = go.AddComponent<BloodPanel>();
        panel.bloodBar = new GameObject("blood").AddComponent<Image>();
        panel.hudText = new GameObject("hud").AddComponent<HUDText>();
        return go.AddComponent<Character>();
    }

    /// <summary>The steps of FightSceneManager.Init that set up the actors.</summary>
    private void Init(string stageId, GameMode mode = GameMode.Normal)
    {
        // The stage and mode go into the shared game data before loader.Init reads them.
        var data = StrategyGameData.Instance;
        data.currentStageId = stageId;
        data.currentGameMode = mode;
        loader.Init(stageId);
        var baseData = data.characterDataConfig.characterDataDictionary["998"];
        baseData.selfType = CharacterType.Base;
        // Level counts from 1, so the grow list is indexed with Level - 1; level 1 reads
        // growList[0].
        baseData.hp = baseData.growList[baseData.Level - 1].hp;
        playerBase.Initialize(TeamType.Player, baseData, CharacterState.IDLE);
        playerBase.GetComponent<BloodPanel>().Init(playerBase, playerBase.MaxBlood, playerBase.MaxBlood);
        var enemyBaseData = baseData.Clone();
        // The enemy base takes its hit points from the stage's statueHp instead of the grow list;
        // stage 2 gives 700, as a later test expects.
        enemyBaseData.hp = data.stageDataConfig.stageDataDictionary[stageId].statueHp;
        enemyBase.Initialize(TeamType.Opponent, enemyBaseData, CharacterState.IDLE);
        enemyBase.GetComponent<BloodPanel>().Init(enemyBase, enemyBase.MaxBlood, enemyBase.MaxBlood);
        // Each base goes into its team list before any other character, so index 0 of
        // OpponentTeamList is the enemy base and KillOpponents can start at index 1.
        loader.PlayerTeamList.Add(playerBase);
        loader.OpponentTeamList.Add(enemyBase);
        hero = loader.GeneratePlayer(new Vector3(-3.4f, Character.GROUND_Y, 0));
        loader.StartCoroutine(loader.CallOpponent());
        // One frame lets the calling coroutine bring in the first wave, so tests can read
        // OpponentTeamList[1] straight after Init.
        EngineHost.Step();
    }

    private static void RunUntil(Func<bool> done, float seconds)
    {
        // Allows up to seconds * 60 frames, which assumes 60 frames a second; 0.2 s gives at most
        // 12 steps. It stops early once done is true, and the final assert fails the test on a
        // timeout.
        for (int i = 0; i < seconds * 60 && !done(); i++)
            EngineHost.Step();
        Assert.True(done());
    }

    private void KillOpponents()
    {
        // Always kills index 1 and leaves index 0, the base; the loop ends only if
        // SwitchToDeathMovement removes the character from the list, as the death test shows.
        while (loader.OpponentTeamList.Count > 1)
            loader.OpponentTeamList[1].SwitchToDeathMovement(true);
    }

    /// <summary>
    /// Scans the scene's objects for Arrow components, so an arrow that has been destroyed no
    /// longer shows up.
    /// </summary>
    private static Arrow[] Arrows() => EngineHost.SceneObjects.Select(g => g.GetComponent<Arrow>()).Where(a => a != null).ToArray();

    private bool Posted(XJEventType type, object sender) => events.Contains((type, sender));

    /// <summary>
    /// Endless mode on stage 901: a first ground enemy, then a two-enemy wave about 4 s after the
    /// kill, then one more wave after that.
    /// </summary>
    [Fact]
    public void WavesComeAtTheirSpawnPointsAndEndlessKeepsCalling()
    {
        Init("901", GameMode.Endless);
        var ground = loader.OpponentTeamList.Single(c => !c.isBase);
        // It starts at groundBornPosition[0].x = 7 and is at 6 one second later, so it walks left
        // at one unit a second.
        Assert.Equal(7, ground.transform.position.x, 1);
        Assert.Equal(CharacterState.WALK, ground.State);
        EngineHost.RunFor(1);
        Assert.Equal(6, ground.transform.position.x, 1);

        KillOpponents();
        // Nothing is called during the first 3.9 s after the kill; the next wave arrives within
        // the following 0.2 s.
        EngineHost.RunFor(3.9f);
        Assert.Single(loader.OpponentTeamList);
        RunUntil(() => loader.OpponentTeamList.Count == 3, 0.2f);
        var wave = loader.OpponentTeamList.Skip(1).ToList();
        Assert.Equal(new[] { "Enemy201(Clone)", "Enemy200(Clone)" }, wave.Select(c => c.name));
        var air = wave[0];
        Assert.NotNull(air.GetComponent<AirMovement>());
        Assert.Equal(CharacterState.AIR, air.State);
        // The flying enemy takes sky spawn 0 and the ground enemy takes ground spawn 0, exactly
        // and not just to one decimal.
        Assert.Equal(loader.skyBornPosition[0], air.transform.position);
        Assert.Equal(loader.groundBornPosition[0], wave[1].transform.position);
        // It falls to the ground, jumps again and goes toward the player's side.
        RunUntil(() => air.Grounded, 2);
        EngineHost.RunFor(0.3f);
        Assert.True(air.transform.position.y > Character.GROUND_Y && air.transform.position.x < 6.5f);

        // After another kill a wave still arrives within 4.1 s, this time only Enemy200.
        KillOpponents();
        EngineHost.RunFor(4.1f);
        Assert.Equal("Enemy200(Clone)", loader.OpponentTeamList.Skip(1).Single().name);
    }

    [Fact]
    public void AnAllyAndAnOpponentMeetAndHitEachOtherThenTheAllyHitsTheBase()
    {
        Init("1");
        hero.PlayerController.LeftMove(0); // the hero walks away and does not shoot
        var ally = loader.SummonPlayer("100");
        var opponent = loader.OpponentTeamList[1];
        // The summoned ally is appended after the base and the hero.
        Assert.Equal(new[] { playerBase, hero, ally }, loader.PlayerTeamList);

        RunUntil(() => ally.State == CharacterState.ATTACK0 && opponent.State == CharacterState.ATTACK0, 10);
        // The two stop and attack when they are at most one unit apart.
        Assert.True(Mathf.Abs(ally.transform.position.x - opponent.transform.position.x) <= 1);
        EngineHost.RunFor(1);
        // After one more second the opponent has 50 left and its bar reads 50 / 60, about 0.833,
        // and its HUD shows a hit of -10.
        Assert.Equal(50, opponent.Hp);
        Assert.Equal(92, ally.Hp);
        Assert.Equal(50f / 60, opponent.GetComponent<BloodPanel>().bloodBar.fillAmount, 3);
        Assert.Contains("-10", opponent.GetComponent<BloodPanel>().hudText.entries.Select(e => e.text));
        Assert.True(Posted(XJEventType.CHANGE_BLOOD, opponent) && Posted(XJEventType.CHANGE_BLOOD, ally));
        // The bases must not have been hit yet while the two are fighting.
        Assert.DoesNotContain(events, e => e.type == XJEventType.BASE_IS_BEING_ATTACK);

        // The ally wins, the next wave is killed as the test panel does, and the ally walks on.
        RunUntil(() => opponent == null, 8);
        // A later wave is waited for and killed, so the ally meets nobody on its way to the enemy
        // base.
        RunUntil(() => loader.OpponentTeamList.Count > 1, 5);
        KillOpponents();
        RunUntil(() => Posted(XJEventType.BASE_IS_BEING_ATTACK, enemyBase), 15);
        // The ally takes 10 from the enemy base, just as it took 10 from the opponent.
        Assert.Equal(enemyBase.MaxBlood - 10, enemyBase.Hp);
        Assert.Equal(CharacterState.ATTACK0, ally.State);
        Assert.Equal(8, enemyBase.transform.position.x);
    }

    /// <summary>
    /// The opponent dies at once with its particle shown, and it is removed about a second later.
    /// </summary>
    [Fact]
    public void AtZeroHpACharacterDiesLeavesItsListAndIsDestroyedALittleLater()
    {
        Init("1");
        var opponent = loader.OpponentTeamList[1];
        // Damage equal to the current hit points brings it to 0 at once.
        opponent.Hurt(opponent.Hp);
        Assert.Equal(CharacterState.DEAD, opponent.State);
        Assert.DoesNotContain(opponent, loader.OpponentTeamList);
        Assert.True(Posted(XJEventType.CHARACTER_DEAD, opponent));
        Assert.Equal(0, opponent.GetComponent<BloodPanel>().bloodBar.fillAmount);
        // Its death particle, tinted by team: white for an opponent, black for an ally.
        var particle = opponent.GetComponentInChildren<ParticleSystem>();
        // The particle is found among the opponent's children and starts at the opponent's
        // position.
        Assert.Equal((Color.white, opponent.transform.position), (particle.main.startColor.color, particle.transform.position));
        var ally = loader.SummonPlayer("100");
        ally.Hurt(ally.Hp);
        Assert.Equal(Color.black, ally.GetComponentInChildren<ParticleSystem>().main.startColor.color);
        var x = opponent.transform.position.x;
        // Still present and no longer moving after 0.5 s, but gone along with its child particle
        // by 1.1 s.
        EngineHost.RunFor(0.5f);
        Assert.True(opponent != null);
        Assert.Equal(x, opponent.transform.position.x);
        EngineHost.RunFor(0.6f);
        Assert.True(opponent == null && particle == null);
    }

    [Fact]
    public void TheHeroMovesDrawsItsBowAndItsArrowsHitTheFirstOpponent()
    {
        Init("1");
        var player = hero.PlayerController;
        // 0 presses a move button and 1 releases it, judging by the release comment below.
        player.RightMove(0);
        EngineHost.RunFor(0.5f);
        // From -3.4 to -2.4 in 0.5 s: two units a second to the right.
        Assert.Equal(-2.4f, hero.transform.position.x, 1);
        player.LeftMove(1); // the other button's release does not stop it
        player.RightMove(1);
        EngineHost.Step();
        Assert.Equal(CharacterState.IDLE, hero.State);
        float x = hero.transform.position.x;

        // Once the hero is idle, the next frame starts the bow draw.
        EngineHost.Step();
        Assert.True(Posted(XJEventType.START_LA_GONG, player));
        EngineHost.RunFor(0.5f);
        // The draw reaches half its progress in 0.5 s.
        Assert.Equal(0.5f, player.CurrentSaveProgress, 1);
        RunUntil(() => Posted(XJEventType.ARCHERY_SHOOT_OUT, player), 1);
        // The hero stays in place while drawing and shooting.
        Assert.Equal(x, hero.transform.position.x);
        var arrow = Arrows().Single();
        var start = arrow.transform.position;
        // The arrow spawns 0.3 to the right of the hero and 1 unit above.
        Assert.Equal(hero.transform.position + new Vector3(0.3f, 1, 0), start);
        EngineHost.Step();
        // Speed 8 (progress 1 of the weapon's 6..8) at the row's 30 degrees.
        Assert.Equal(8 * Mathf.Cos(Mathf.PI / 6) / 60, arrow.transform.position.x - start.x, 4);
        // Right after release the arrow's angle is between 28 and 30 degrees, so it has already
        // begun to tip down.
        Assert.InRange(arrow.transform.eulerAngles.z, 28, 30);
        RunUntil(() => arrow.transform.position.y < start.y, 2);
        // While it falls the angle is negative, and eulerAngles shows that as a value over 300,
        // such as 330 for -30.
        Assert.True(arrow.transform.eulerAngles.z > 300);

        // It hurts the walking opponent by the weapon's attack and is gone.
        var opponent = loader.OpponentTeamList[1];
        RunUntil(() => arrow == null, 1);
        // A single arrow is expected to leave the opponent with 40 hit points.
        Assert.Equal(40, opponent.Hp);
        // With no opponent in its way the next one flies on until the ground.
        KillOpponents();
        // The next arrow comes within 1.1 s of the last one.
        RunUntil(() => Arrows().Any(), 1.1f);
        arrow = Arrows().Single();
        float y = 0;
        // Records the last height seen before the arrow is destroyed, which must be within 0.2
        // above the ground.
        RunUntil(() => { if (arrow != null) y = arrow.transform.position.y; return arrow == null; }, 2);
        Assert.InRange(y, Character.GROUND_Y, Character.GROUND_Y + 0.2f);
    }

    [Fact]
    public void ASecondInitLeavesNothingOfTheOldFight()
    {
        Init("1");
        // Gathers every character from the first fight that is not a base, plus a freshly summoned
        // ally.
        var old = loader.PlayerTeamList.Concat(loader.OpponentTeamList).Append(loader.SummonPlayer("100")).Where(c => !c.isBase).ToList();
        Init("2");
        Assert.All(old, c => Assert.True(c == null));
        Assert.Equal(new[] { playerBase, hero }, loader.PlayerTeamList);
        // The enemy base plus stage 2's first wave of two.
        Assert.Equal(3, loader.OpponentTeamList.Count);
        Assert.Equal(enemyBase, loader.OpponentTeamList[0]);
        Assert.Equal(700, enemyBase.Hp);

        // Only stage 2's second wave comes.
        KillOpponents();
        EngineHost.RunFor(4.1f);
        // No leftover wave from stage 1 adds to the count.
        Assert.Equal(3, loader.OpponentTeamList.Count);
    }

    [Fact]
    public void ANormalStageCallsOnlyItsWaves()
    {
        Init("1");
        KillOpponents();
        EngineHost.RunFor(4.1f);
        // Stage 1's second wave brings two enemies and then no more come within 10 s.
        Assert.Equal(3, loader.OpponentTeamList.Count);
        KillOpponents();
        EngineHost.RunFor(10);
        Assert.Single(loader.OpponentTeamList);
    }

    [Fact]
    public void AnArrowIsGonePastItsDistance()
    {
        // The arrow's distance is set to 1 before Init so that the first arrow shot flies only one
        // unit.
        StrategyGameData.Instance.attackDataConfig.projectileDataDictionary["arrow"].distance = 1;
        Init("1");
        RunUntil(() => Arrows().Any(), 1.1f);
        var arrow = Arrows().Single();
        // Still rising: the ground is about a second away.
        RunUntil(() => arrow == null, 0.3f);
    }
}
