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
    public void StopCoroutine(Coroutine co) { if (co is not null) co.Stop(); }
    public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines.ToArray()) if (co.root == routine) co.Stop(); }
    public void StopAllCoroutines() { foreach (var co in coroutines.ToArray()) co.Stop(); }

    public void Invoke(string methodName, float time) => Scene.invokes.Add(new Scene.Pending(this, methodName, Time.timeD + time, -1, Time.frameCount));
    public void InvokeRepeating(string methodName, float time, float rate) => Scene.invokes.Add(new Scene.Pending(this, methodName, Time.timeD + time, rate, Time.frameCount));
    public void CancelInvoke() => Scene.invokes.RemoveAll(p => p.target == this);
    public void CancelInvoke(string methodName) => Scene.invokes.RemoveAll(p => p.target == this && p.method == methodName);
    public bool IsInvoking(string methodName) => Scene.invokes.Exists(p => p.target == this && p.method == methodName);
    public static void print(object message) => Debug.Log(message);
}

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
public sealed class WaitForEndOfFrame : YieldInstruction { }
public class CustomYieldInstruction : IEnumerator
{
    public virtual bool keepWaiting => false;
    public object Current => null;
    public bool MoveNext() => keepWaiting;
    public void Reset() { }
}
public sealed class WaitForSecondsRealtime : CustomYieldInstruction
{
    readonly double until;
    public WaitForSecondsRealtime(float time) { until = Time.unscaledTimeD + time; }
    public override bool keepWaiting => Time.unscaledTimeD < until - 1e-6;
}
public sealed class WaitUntil : CustomYieldInstruction
{
    readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; }
    public override bool keepWaiting => !p();
}
public sealed class WaitWhile : CustomYieldInstruction
{
    readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; }
    public override bool keepWaiting => p();
}
public class AsyncOperation : YieldInstruction
{
    public bool isDone => true;
    public float progress => 1;
    public bool allowSceneActivation { get; set; } = true;
}

// A running coroutine: a stack of enumerators (nested IEnumerators run inside their parent) and what it waits for.
public sealed class Coroutine : YieldInstruction
{
    internal readonly MonoBehaviour owner;
    internal readonly IEnumerator root;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;
    object wait;
    double waitUntil;
    int yieldFrame;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

    internal void Stop()
    {
        if (done) return;
        done = true;
        owner.coroutines.Remove(this);
    }

    // Whether the coroutine may resume now; endOfFrame: the pass after OnGUI.
    internal bool Ready(bool endOfFrame)
    {
        if (done) return false;
        if (wait is WaitForEndOfFrame) return endOfFrame;
        if (endOfFrame || Time.frameCount <= yieldFrame) return false;
        switch (wait)
        {
            case null: return true;
            case WaitForSeconds _: return Time.timeD >= waitUntil - 1e-6;
            case Coroutine c: return c.done;
            case CustomYieldInstruction y: return !y.keepWaiting;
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
            if (y is IEnumerator inner && !(y is CustomYieldInstruction)) { stack.Push(inner); continue; }
            wait = y;
            yieldFrame = Time.frameCount;
            if (y is WaitForSeconds w) waitUntil = Time.timeD + w.seconds;
            if (y is CustomYieldInstruction c && !c.keepWaiting) { } // checked on the next frame
            return;
        }
    }
}
