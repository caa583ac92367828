// Stand-in for the Unity engine: the host's part (what the engine's player loop does), for the example and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class EngineHost
{
    internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static Vector2[] touches = new Vector2[0];

    public static float FrameDuration { get; set; } = 1 / 60f;
    public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
    public static IEnumerable<GameObject> SceneObjects => Scene.objects.Where(g => !g.destroyed).ToArray();

    // Starts afresh: every object dropped without messages, caches and records cleared, time at 0.
    public static void Reset(string persistentDataPath)
    {
        Scene.Clear();
        Assets.Clear();
        scenes.Clear();
        DG.Tweening.Tween.running.Clear();
        touches = new Vector2[0]; Input.touches = new Touch[0];
        GUI.Labels.Clear(); Gizmos.Reset();
        Time.Reset();
        Random.InitState(0);
        Physics2D.gravity = new Vector2(0, -9.81f);
        Application.targetFrameRate = -1;
        Directory.CreateDirectory(persistentDataPath);
        Application.persistentDataPath = persistentDataPath;
        PlayerPrefs.Load();
        SceneManagement.SceneManager.active = "";
    }

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.Set(touches);
            Scene.Frame();
        }
    }

    public static void RunFor(float seconds)
    {
        double end = Time.unscaledTimeD + seconds - 1e-6;
        while (Time.unscaledTimeD < end) Step();
    }

    public static void SetTouches(params Vector2[] screenPositions)
    {
        touches = screenPositions ?? new Vector2[0];
        Input.Set(touches);
    }

    public static void RegisterScene(string name, Action build) => scenes[name] = build;

    // The gizmo pass: OnDrawGizmos on every active, enabled behaviour.
    public static void DrawGizmos()
    {
        Gizmos.Reset();
        foreach (var b in Scene.Behaviours()) if (!b.destroyed && b.isActiveAndEnabled) Scene.Call(b, "OnDrawGizmos");
    }
}
