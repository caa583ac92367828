// Stand-in for the Unity engine: Time, Application, Screen, Input, Debug, Physics2D, GUI and Gizmos records, attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Time
{
    internal static double timeD, unscaledTimeD;
    /// <summary>
    /// Always the fixed step from Advance times timeScale; Unity's deltaTime follows each frame's
    /// measured time.
    /// </summary>
    public static float deltaTime { get; private set; }
    public static float time => (float)timeD;
    public static float timeScale { get; set; } = 1;
    public static int frameCount { get; private set; }
    internal static void Advance(float frame)
    {
        frameCount++;
        deltaTime = frame * timeScale;
        unscaledTimeD += frame;
        timeD += (double)frame * timeScale;
    }
    internal static void Reset() { timeD = unscaledTimeD = 0; deltaTime = 0; timeScale = 1; frameCount = 0; }
}

public static class Application
{
    public static int targetFrameRate { get; set; } = -1;
    public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine-stand-in");
}

public static class Screen
{
    /// <summary>
    /// Settable here; in Unity Screen.width and height are read-only and report the real display.
    /// </summary>
    public static int width { get; set; } = 1920;
    public static int height { get; set; } = 1080;
}

public struct Touch
{
    public Vector2 position { get; set; }
}

public static class Input
{
    internal static Touch[] touches = new Touch[0];
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int i) => touches[i];
    // Called by the host each frame.
    internal static void Set(Vector2[] positions)
    {
        var t = new Touch[positions.Length];
        for (int i = 0; i < t.Length; i++)
            t[i] = new Touch { position = positions[i] };
        touches = t;
    }
}

public static class Debug
{
    /// <summary>
    /// Writes to standard error with an "Error: " prefix; Unity sends errors to its console and
    /// log.
    /// </summary>
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}

public static class Physics2D
{
    public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
}

public static class GUI
{
    // Every label drawn during the current frame's OnGUI pass.
    public static readonly List<(Rect rect, string text)> Labels = new List<(Rect, string)>();
    public static void Label(Rect position, string text) => Labels.Add((position, text));
}

public static class Gizmos
{
    public sealed class Shape
    {
        public string kind;               // "Line", "Sphere"
        public Vector3 from, to;          // line ends; for a sphere both are the center
        public float radius;
        public Color color;
        public Matrix4x4 matrix;
        public override string ToString() => $"{kind} {from} {to} r={radius} {color}";
    }
    // Every shape drawn during the current gizmo pass.
    public static readonly List<Shape> Drawn = new List<Shape>();
    public static Color color { get; set; } = Color.white;
    public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
    static void Add(string kind, Vector3 a, Vector3 b, float r) => Drawn.Add(new Shape { kind = kind, from = a, to = b, radius = r, color = color, matrix = matrix });
    public static void DrawLine(Vector3 from, Vector3 to) => Add("Line", from, to, 0);
    public static void DrawSphere(Vector3 center, float radius) => Add("Sphere", center, center, radius);
    internal static void Reset() { Drawn.Clear(); color = Color.white; matrix = Matrix4x4.identity; }
}

public sealed class SerializeField : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public sealed class ExecuteInEditMode : Attribute { }
