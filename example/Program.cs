using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

// The engine's part of the start: FightScene as the game reaches it (the framework as the first scene
// makes it, the mode and stage as the home screen sets them); FightScene_Test as the editor opens it
// (the scene makes its own framework, the mode set on the data asset as its inspector would, the
// stage the asset's own). Then frames. Arguments: FightScene|FightScene_Test Normal|Endless.
string scene = args.Contains("FightScene_Test") ? "FightScene_Test" : "FightScene";
bool endless = args.Contains("Endless");

EngineHost.Reset(Path.Combine(AppContext.BaseDirectory, "save"));
EngineHost.RegisterScene("FightScene", FightSceneBuilder.Build);
EngineHost.RegisterScene("FightScene_Test", FightSceneBuilder.Build);

var data = Resources.Load<StrategyGameData>("Data/StrategyGameData");
data.currentGameMode = endless ? GameMode.Endless : GameMode.Normal;
if (scene == "FightScene")
{
    var framework = ZendaRaFramework.Create("Prefab/Framework");
    bool loaded = false;
    framework.loadEvent = e => loaded = e == LoadEvenetType.SUCCESS;
    while (!loaded)
    {
        EngineHost.Step();
    }
    data.currentStageId = endless ? data.stageDataConfig.RandomAEndlessStage() : data.profile.MainMissionProgress;
}
Console.WriteLine($"{scene}, {data.currentGameMode}, stage {data.currentStageId}");
SceneManager.LoadScene(scene);

// About once a second of game time, what the screen shows; after the end, the result screen.
float endTime = -1;
for (int second = 1; second <= 600; second++)
{
    float next = Time.time + 1;
    while (Time.time < next && Time.timeScale > 0)
    {
        EngineHost.Step();
    }
    var fight = FightSceneManager.Instance;
    var loader = CharacterLoader.Instance;
    if (fight == null || fight.Player is null)
    {
        continue;
    }
    Console.WriteLine($"{Time.time,4:F0}s  {TopView()?.name,-14} energy {fight.CurrentMp,4}  base {fight.playerBase.Hp}/{fight.playerBase.MaxBlood}"
        + $"  enemy base {fight.enemyBase.Hp}/{fight.enemyBase.MaxBlood}  team {loader.PlayerTeamList.Count} vs {loader.OpponentTeamList.Count}  {Texts(TopView(), false)}");
    if (fight.GameEnd && endTime < 0)
    {
        endTime = Time.time;
    }
    if (endTime >= 0 && (Time.timeScale == 0 || Time.time > endTime + 2))
    {
        break;
    }
}
Console.WriteLine($"Result: {TopView()?.name}  {Texts(TopView(), true)}");

static BaseView TopView()
{
    var canvas = GameObject.Find("Canvas");
    for (int i = canvas.transform.childCount - 1; i >= 0; i--)
    {
        var view = canvas.transform.GetChild(i).GetComponent<BaseView>();
        if (view != null && view.gameObject.activeSelf)
        {
            return view;
        }
    }
    return null;
}

static string Texts(BaseView view, bool all)
{
    if (view == null)
    {
        return "";
    }
    return string.Join("  ", view.GetComponentsInChildren<Text>().Where(t => t.text != "" && (all || t.text.Length < 24)).Select(t => PathOf(t.transform, view.transform) + "=\"" + t.text + "\""));
}

static string PathOf(Transform t, Transform root)
{
    return t.parent == root ? t.name : PathOf(t.parent, root) + "/" + t.name;
}
