// Stand-in for the Unity engine: built-in components and asset classes (no rendering, sound or physics).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine;

public class Camera : Behaviour
{
    public float orthographicSize { get; set; } = 5;
    public RenderTexture targetTexture { get; set; }
    float Aspect => (float)Screen.width / Screen.height;
    // The first enabled camera on an active object tagged "MainCamera".
    public static Camera main => (Camera)Scene.FindObjects(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).CompareTag("MainCamera"));

    // Orthographic projection: screen (0,0) is bottom-left, Screen.height pixels span 2*orthographicSize units.
    public Vector3 ScreenToWorldPoint(Vector3 s)
    {
        // Only an orthographic mapping that ignores the camera's rotation and targetTexture,
        // unlike Unity's camera, which also handles perspective projection and rotation.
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
}
public class TextAsset : Object
{
    internal byte[] data = new byte[0];
    public string text => Encoding.UTF8.GetString(data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? data[3..] : data);
    public override string ToString() => text;
}

public class ScriptableObject : Object
{
}

public class TextMesh : Component
{
    public string text { get; set; } = "";
    public float characterSize { get; set; } = 1;
}

public class ParticleSystem : Component
{
    internal MinMaxGradient startColor = new MinMaxGradient(Color.white);
    public MainModule main => new MainModule(this);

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
        // The box is tested axis-aligned, so the transform's rotation is ignored, unlike Unity,
        // which rotates the box with its object.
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

public class AudioSource : Behaviour
{
    // Every clip started on this source (Play and PlayOneShot), in order.
    public readonly List<AudioClip> PlayedClips = new List<AudioClip>();
    public AudioClip clip { get; set; }
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Nothing plays, and isPlaying stays true until Stop, unlike Unity, where it turns false when
    /// a non-looping clip ends.
    /// </summary>
    public void Play() { isPlaying = true; PlayedClips.Add(clip); }
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip c) => PlayedClips.Add(c);
}
