// Stand-in for the Unity engine: built-in components and asset classes (no rendering, sound or physics).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine;

public class Camera : Behaviour
{
    public bool orthographic { get; set; } = true;
    public float orthographicSize { get; set; } = 5;
    public float depth { get; set; }
    public RenderTexture targetTexture { get; set; }
    public float aspect { get; set; } = -1;
    float Aspect => aspect > 0 ? aspect : (float)Screen.width / Screen.height;
    // The first enabled camera on an active object tagged "MainCamera".
    public static Camera main => (Camera)Scene.FindObjects(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).CompareTag("MainCamera"));

    // Orthographic projection: screen (0,0) is bottom-left, Screen.height pixels span 2*orthographicSize units.
    public Vector3 ScreenToWorldPoint(Vector3 s)
    {
        float upp = 2 * orthographicSize / Screen.height; Vector3 p = transform.position;
        return new Vector3(p.x + (s.x - Screen.width / 2f) * upp * (Aspect * Screen.height / Screen.width), p.y + (s.y - Screen.height / 2f) * upp, p.z + s.z);
    }
    public Vector3 WorldToScreenPoint(Vector3 w)
    {
        float upp = 2 * orthographicSize / Screen.height; Vector3 p = transform.position;
        return new Vector3((w.x - p.x) / (upp * (Aspect * Screen.height / Screen.width)) + Screen.width / 2f, (w.y - p.y) / upp + Screen.height / 2f, w.z - p.z);
    }
}

public class Texture : Object
{
    public virtual int width { get; set; } = 1;
    public virtual int height { get; set; } = 1;
}
public class Texture2D : Texture
{
    public Texture2D() { }
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}
public class RenderTexture : Texture
{
    public int depth { get; set; }
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
}
public class Sprite : Object
{
}
public class AudioClip : Object
{
    public float length { get; set; }
}
public class TextAsset : Object
{
    internal byte[] data = new byte[0];
    public TextAsset() { }
    public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
    public string text => Encoding.UTF8.GetString(data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? data[3..] : data);
    public byte[] bytes => data;
    public override string ToString() => text;
}
public class Font : Object { }

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type t)
    {
        var o = (ScriptableObject)Activator.CreateInstance(t, true);
        Assets.FillDefaults(o, t, 0);
        return o;
    }
}

public class Renderer : Component
{
    public bool enabled { get; set; } = true;
    public int sortingOrder { get; set; }
}
public class SpriteRenderer : Renderer
{
    public Sprite sprite { get; set; }
    public Color color { get; set; } = Color.white;
    public bool flipX { get; set; }
}
public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public class TextMesh : Component
{
    public string text { get; set; } = "";
    public float characterSize { get; set; } = 1;
    public Color color { get; set; } = Color.white;
}

public class ParticleSystem : Component
{
    internal MinMaxGradient startColor = new MinMaxGradient(Color.white);
    bool playing;
    public bool isPlaying => playing;
    public MainModule main => new MainModule(this);
    public void Play() => playing = true;
    public void Play(bool withChildren) => playing = true;
    public void Stop() => playing = false;
    public void Stop(bool withChildren) => playing = false;
    public void Pause() => playing = false;

    // A handle on its system: setting through it writes to the system.
    public struct MainModule
    {
        readonly ParticleSystem ps;
        internal MainModule(ParticleSystem ps) { this.ps = ps; }
        public MinMaxGradient startColor { get => ps.startColor; set => ps.startColor = value; }
    }
    public struct MinMaxGradient
    {
        public MinMaxGradient(Color color) { this.color = color; }
        public Color color { get; set; }
        public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
    }
}

public class Collider2D : Behaviour
{
    public Vector2 offset { get; set; }
    internal Vector2 Center => (Vector2)transform.position + offset;
    internal Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
    public virtual bool OverlapPoint(Vector2 point) => false;
}
public class BoxCollider2D : Collider2D
{
    public Vector2 size { get; set; } = Vector2.one;
    public override bool OverlapPoint(Vector2 p)
    {
        Vector2 c = Center, s = Scale;
        return Math.Abs(p.x - c.x) <= size.x * s.x / 2 && Math.Abs(p.y - c.y) <= size.y * s.y / 2;
    }
}
public class CircleCollider2D : Collider2D
{
    public float radius { get; set; } = 0.5f;
    public override bool OverlapPoint(Vector2 p)
    {
        Vector2 s = Scale; float r = radius * Math.Max(s.x, s.y);
        return (p - Center).sqrMagnitude <= r * r;
    }
}

public class Animator : Behaviour
{
    // The last values set, by parameter name; triggers set and not reset.
    public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
    public readonly HashSet<string> Triggers = new HashSet<string>();
    public string LastPlayed { get; private set; }
    public float speed { get; set; } = 1;
    public void SetTrigger(string name) { Triggers.Add(name); Parameters[name] = true; }
    public void ResetTrigger(string name) { Triggers.Remove(name); Parameters.Remove(name); }
    public void SetBool(string name, bool v) => Parameters[name] = v;
    public void SetInteger(string name, int v) => Parameters[name] = v;
    public void SetFloat(string name, float v) => Parameters[name] = v;
    public bool GetBool(string name) => Parameters.TryGetValue(name, out var v) && v is bool b && b;
    public int GetInteger(string name) => Parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
    public float GetFloat(string name) => Parameters.TryGetValue(name, out var v) && v is float f ? f : 0;
    public void Play(string stateName) => LastPlayed = stateName;
}

public class AudioSource : Behaviour
{
    // Every clip started on this source (Play and PlayOneShot), in order.
    public readonly List<AudioClip> PlayedClips = new List<AudioClip>();
    public AudioClip clip { get; set; }
    public bool loop { get; set; }
    public float volume { get; set; } = 1;
    public bool mute { get; set; }
    public bool playOnAwake { get; set; } = true;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; PlayedClips.Add(clip); }
    public void Stop() => isPlaying = false;
    public void Pause() => isPlaying = false;
    public void UnPause() => isPlaying = clip is not null;
    public void PlayOneShot(AudioClip c) => PlayedClips.Add(c);
    public void PlayOneShot(AudioClip c, float volumeScale) => PlayedClips.Add(c);
}
public class Canvas : Behaviour
{
    public int sortingOrder { get; set; }
    public Camera worldCamera { get; set; }
}
public class CanvasGroup : Behaviour
{
    public float alpha { get; set; } = 1;
    public bool interactable { get; set; } = true;
    public bool blocksRaycasts { get; set; } = true;
}
