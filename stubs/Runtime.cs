// Stand-in for the Unity engine: Time, Application, Screen, Input, Debug, Physics2D, GUI and Gizmos records, attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Time
{
    internal static double timeD, unscaledTimeD;
    public static float deltaTime { get; private set; }
    public static float unscaledDeltaTime { get; private set; }
    public static float time => (float)timeD;
    public static float unscaledTime => (float)unscaledTimeD;
    public static float realtimeSinceStartup => (float)unscaledTimeD;
    public static float timeScale { get; set; } = 1;
    public static int frameCount { get; private set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    internal static void Advance(float frame)
    {
        frameCount++;
        unscaledDeltaTime = frame;
        deltaTime = frame * timeScale;
        unscaledTimeD += frame;
        timeD += (double)frame * timeScale;
    }
    internal static void Reset() { timeD = unscaledTimeD = 0; deltaTime = unscaledDeltaTime = 0; timeScale = 1; frameCount = 0; fixedDeltaTime = 0.02f; }
}

public static class Application
{
    public static int targetFrameRate { get; set; } = -1;
    public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine-stand-in");
    public static bool isPlaying => true;
    public static void Quit() { }
}

public static class Screen
{
    public static int width { get; set; } = 1920;
    public static int height { get; set; } = 1080;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
}

public static class Input
{
    internal static Touch[] touches = new Touch[0];
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int i) => touches[i];
    public static Vector3 mousePosition => touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero;
    public static bool GetMouseButton(int b) => b == 0 && touches.Length > 0;
    public static bool GetMouseButtonDown(int b) => b == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began;
    // Called by the host each frame: touches kept from the last frame become Moved/Stationary.
    internal static void Set(Vector2[] positions, bool fresh)
    {
        var t = new Touch[positions.Length];
        for (int i = 0; i < t.Length; i++)
            t[i] = new Touch { fingerId = i, position = positions[i], phase = fresh ? TouchPhase.Began : TouchPhase.Stationary };
        touches = t;
    }
}

public static class Debug
{
    static bool verbose => Environment.GetEnvironmentVariable("ENGINE_LOG") is { Length: > 0 };
    public static void Log(object message) { if (verbose) Console.Error.WriteLine(message); }
    public static void Log(object message, Object context) => Log(message);
    public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
    public static void LogWarning(object message, Object context) => LogWarning(message);
    public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    public static void LogError(object message, Object context) => LogError(message);
    public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    public static void LogException(Exception e) => Console.Error.WriteLine(e);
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
        public string kind;               // "Line", "Sphere", "WireSphere", "Cube", "WireCube"
        public Vector3 from, to;          // line ends; for the others from = center, to = size (cube)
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
    public static void DrawWireSphere(Vector3 center, float radius) => Add("WireSphere", center, center, radius);
    public static void DrawCube(Vector3 center, Vector3 size) => Add("Cube", center, size, 0);
    public static void DrawWireCube(Vector3 center, Vector3 size) => Add("WireCube", center, size, 0);
    internal static void Reset() { Drawn.Clear(); color = Color.white; matrix = Matrix4x4.identity; }
}

public sealed class SerializeField : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
public sealed class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
public sealed class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
public sealed class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;
    public RequireComponent(Type t) { m_Type0 = t; }
    public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
    public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
}
public sealed class DisallowMultipleComponent : Attribute { }
public sealed class ExecuteInEditMode : Attribute { }
public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
