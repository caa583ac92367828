/*
 * Checks game-data start-up and saving. Creating the framework prefab reports success one engine
 * step later, and the StrategyGameData singleton then holds every config table. Profile changes
 * are written to the save file at once and come back after an engine reset and a second start.
 * SavedProfile re-parses the save file under the test's temp data path on every call, so each
 * assertion sees what is on disk rather than the in-memory profile. Later tests cover the seeded
 * fight-candidate list, endless stage ids and the arrow's launch maths.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BuildTests : GameTest
{
    /// <summary>
    /// Reads and parses the whole file on each call, so two calls in one assertion can see
    /// different contents if a setter ran in between.
    /// </summary>
    private ProfileDataProtobuf SavedProfile()
    {
        return ProfileDataProtobuf.Parser.ParseFrom(File.ReadAllBytes(Path.Combine(dataPath, "StrategyGameProfile0")));
    }

    [Fact]
    public void LoadingTheDataReportsSuccessOnAFollowingFrameWithEveryTable()
    {
        var framework = ZendaRaFramework.Create("Prefab/Framework");
        LoadEvenetType? result = null;
        framework.loadEvent = e => result = e;
        // The load finishes inside the next Step, so the callback has not run yet right after
        // Create.
        Assert.Null(result);
        EngineHost.Step();
        Assert.Equal(LoadEvenetType.SUCCESS, result);

        var data = StrategyGameData.Instance;
        Assert.Equal("2", data.stageDataConfig.stageDataDictionary["1"].nextStageId);
        Assert.Equal(50, data.globalDataConfig.globalDataDictionary["110"].value);
        // The weapon table is indexed by the profile's WeaponId, so this also shows the profile
        // loaded together with the tables.
        Assert.Equal(6, data.weaponConfig.weaponDataDictionary[data.profile.WeaponId].throwSpeed_min);
        var baseData = data.characterDataConfig.characterDataDictionary["998"];
        // growList keeps its order: the first entry's hp is 1200 and the second's is 1500.
        Assert.Equal(new[] { 1200, 1500 }, baseData.growList.Select(g => g.hp));
        Assert.Equal(new[] { "100" }, data.fightCandidateConfig.FightCandidateList);
        Assert.NotNull(data.attackDataConfig.projectileDataDictionary["arrow"]);
        Assert.Equal(6, data.rechargeDataConfig.rechargeDataDictionary.Count);
    }

    [Fact]
    public void TheSaveIsWrittenAtOnceAndReadBackOnTheNextStart()
    {
        StartFramework();
        var profile = StrategyGameData.Instance.profile;
        // The data path starts empty, yet the save already holds 100 gold and progress "1", so
        // starting the framework writes the defaults to disk.
        Assert.Equal(100, SavedProfile().Gold);
        Assert.Equal("1", SavedProfile().MainMissionProgress);

        // adsOnDisk starts at -1, so the later check fails if AdsFinishedEvent never fires.
        int goldChange = 0, diamondChange = 0, adsOnDisk = -1;
        profile.goldRefreshEvent += cv => goldChange = cv;
        profile.diamondRefreshEvent += cv => diamondChange = cv;
        profile.AdsFinishedEvent += () => adsOnDisk = SavedProfile().AdsCount;
        profile.Gold = 130;
        // The refresh events pass the change, not the new total: gold going from 100 to 130 gives
        // 30.
        Assert.Equal(30, goldChange);
        Assert.Equal(130, SavedProfile().Gold);
        profile.Diamond = 45;
        // A change of -5 to reach 45 means diamonds started at 50.
        Assert.Equal(-5, diamondChange);
        profile.AdsCount = 4;
        // The handler reads the file, so the ads count is already on disk when AdsFinishedEvent
        // fires.
        Assert.Equal(4, adsOnDisk);
        profile.MainMissionProgress = "3";
        profile.WeaponId = "2";
        profile.HatId = "7";
        profile.EquipId = "9";
        Assert.Equal("9", SavedProfile().EquipId);

        // The reset keeps the files in dataPath, so the second start can only get these values
        // from the save.
        EngineHost.Reset(dataPath);
        StartFramework();
        profile = StrategyGameData.Instance.profile;
        Assert.Equal((130, 45, 4, "3", "2", "7", "9"),
            (profile.Gold, profile.Diamond, profile.AdsCount, profile.MainMissionProgress, profile.WeaponId, profile.HatId, profile.EquipId));
    }

    [Fact]
    public void FightCandidatesAreSeededSavedAndReadBackWithoutEmptyEntries()
    {
        StartFramework();
        // On a fresh start the candidate list is seeded into PlayerPrefs under this key.
        Assert.Equal(new[] { "100" }, PlayerPrefsX.GetStringArray("FightCandidateConfigKey"));
        // Assigning the list stores it, empty string included; the reload below must come back
        // without that entry.
        StrategyGameData.Instance.fightCandidateConfig.FightCandidateList = new System.Collections.Generic.List<string> { "100", "", "101" };

        EngineHost.Reset(dataPath);
        StartFramework();
        Assert.Equal(new[] { "100", "101" }, StrategyGameData.Instance.fightCandidateConfig.FightCandidateList);
    }

    [Fact]
    public void AnEndlessStageIdStartsWithNine()
    {
        StartFramework();
        // The stage is picked at random, so fifty draws check that no pick lacks the prefix.
        for (int i = 0; i < 50; i++)
        {
            Assert.StartsWith("9", StrategyGameData.Instance.stageDataConfig.RandomAEndlessStage());
        }
    }

    [Theory]
    [InlineData(6f, 1f)]
    [InlineData(-5f, -0.5f)]
    public void TheArrowsFlightPassesThroughTheEndPoint(float endX, float endY)
    {
        var arrow = new ProjectileData();
        Vector3 start = new Vector3(0, 0, 0), end = new Vector3(endX, endY, 0);
        // Sets a launch speed and an angle in degrees; the angle's sign follows the direction of
        // endX.
        arrow.ChangeSpeedAndDegree(start, end);
        Assert.Equal(endX > 0, arrow.degree > 0);
        // Rebuilds the ballistic path: horizontal speed speed·cosθ reaches |endX| at time t, and
        // height vy·t + g·t²/2 must equal endY to two decimals. Unity's gravity y is negative, so
        // a shot to (6, 1) must still rise one unit.
        float theta = Mathf.Abs(arrow.degree) * Mathf.PI / 180;
        float vx = arrow.speed * Mathf.Cos(theta), vy = arrow.speed * Mathf.Sin(theta);
        float t = Mathf.Abs(endX) / vx;
        Assert.Equal(endY, vy * t + Physics2D.gravity.y * t * t / 2, 2);
    }

    [Fact]
    public void TheArrowTurnsAlongItsPath()
    {
        var arrow = new ProjectileData();
        // Angles come back in 0..360: (1, 1) gives 45, and (1, -1) gives 315 rather than -45.
        arrow.ChangeDegreeAndRotation(Vector3.zero, new Vector3(1, 1, 0));
        Assert.Equal(45, arrow.degree, 2);
        arrow.ChangeDegreeAndRotation(Vector3.zero, new Vector3(1, -1, 0));
        Assert.Equal(315, arrow.degree, 2);
    }
}
