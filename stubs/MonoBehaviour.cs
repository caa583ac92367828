// Stand-in for the Unity engine: MonoBehaviour, coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
    internal readonly List<Coroutine> coroutines = new List<Coroutine>();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (routine is null) throw new NullReferenceException("routine is null");
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
            return null;
        }
        var co = new Coroutine(this, routine);
        coroutines.Add(co);
        Scene.coroutines.Add(co);
        co.Advance();
        return co;
    }
    public void StopAllCoroutines() { foreach (var co in coroutines.ToArray()) co.Stop(); }
}

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public class AsyncOperation : YieldInstruction { }

// A running coroutine: a stack of enumerators (nested IEnumerators run inside their parent) and what it waits for.
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;
    object wait;
    double waitUntil;
    int yieldFrame;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

    internal void Stop()
    {
        if (done) return;
        done = true;
        owner.coroutines.Remove(this);
    }

    // Whether the coroutine may resume now.
    internal bool Ready()
    {
        if (done || Time.frameCount <= yieldFrame) return false;
        switch (wait)
        {
            case null: return true;
            case WaitForSeconds _: return Time.timeD >= waitUntil - 1e-6;
            case Coroutine c: return c.done;
            // Any other yielded value, an AsyncOperation included, lets the coroutine resume on
            // the next frame, whereas Unity waits for an AsyncOperation to finish.
            default: return true;
        }
    }

    internal void Advance()
    {
        while (!done)
        {
            if (stack.Count == 0) { Stop(); return; }
            var e = stack.Peek();
            if (!e.MoveNext()) { stack.Pop(); continue; }
            if (done) return;
            object y = e.Current;
            if (y is IEnumerator inner) { stack.Push(inner); continue; }
            wait = y;
            yieldFrame = Time.frameCount;
            if (y is WaitForSeconds w) waitUntil = Time.timeD + w.seconds;
            return;
        }
    }
}
