using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZendaRa;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine state over a fresh persistentDataPath.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath;

    protected GameTest()
    {
        dataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        EngineHost.Reset(dataPath);
    }

    /// <summary>
    /// Creates the framework as the game's first scene does and runs frames until it reports.
    /// </summary>
    protected ZendaRaFramework StartFramework()
    {
        var framework = ZendaRaFramework.Create("Prefab/Framework");
        LoadEvenetType? result = null;
        framework.loadEvent = e => result = e;
        EngineHost.Step();
        Assert.Equal(LoadEvenetType.SUCCESS, result);
        return framework;
    }

    public void Dispose()
    {
        EngineHost.Reset(dataPath);
        Directory.Delete(dataPath, true);
    }
}
