using System;
using System.IO;
using System.Reflection;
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
        // The engine drops the last test's objects without their OnDisable, so the shared managers
        // start afresh too.
        foreach (var type in new[] { typeof(XJEventManager), typeof(UIManager), typeof(ContextManager) })
        {
            typeof(Singleton<>).MakeGenericType(type).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        PhonePlatform.Store.Paid = false;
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
