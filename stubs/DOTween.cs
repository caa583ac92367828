// Stand-in for the DOTween library: DOMoveX tweens run linearly over frames in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public delegate void TweenCallback();

public class Tween
{
    internal static readonly List<Tween> running = new List<Tween>();
    internal Transform target;
    internal float from, to, duration, elapsed;
    internal TweenCallback onComplete;
    public bool IsActive() => running.Contains(this);
    public bool IsPlaying() => IsActive();
    public void Kill(bool complete = false)
    {
        if (!running.Remove(this)) return;
        if (complete) { Apply(1); onComplete?.Invoke(); }
    }
    void Apply(float t) { var p = target.position; p.x = from + (to - from) * t; target.position = p; }

    // Called by the engine once a frame, after coroutines.
    internal static void TickAll()
    {
        foreach (var tw in running.ToArray())
        {
            if (!running.Contains(tw)) continue;
            if (tw.target == null) { running.Remove(tw); continue; }
            tw.elapsed += Time.deltaTime;
            float t = tw.duration <= 0 ? 1 : Mathf.Clamp01(tw.elapsed / tw.duration);
            tw.Apply(t);
            if (t >= 1) { running.Remove(tw); tw.onComplete?.Invoke(); }
        }
    }
}
public class Tweener : Tween { }

public static class TweenSettingsExtensions
{
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
}

public static class ShortcutExtensions
{
    public static Tweener DOMoveX(this Transform target, float endValue, float duration)
    {
        var tw = new Tweener { target = target, from = target.position.x, to = endValue, duration = duration };
        Tween.running.Add(tw);
        return tw;
    }
}

public static class DOTween
{
    public static int KillAll(bool complete = false) { int n = Tween.running.Count; foreach (var t in Tween.running.ToArray()) t.Kill(complete); return n; }
}
