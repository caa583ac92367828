// Stand-in for the Unity engine: the scene's bookkeeping (messages, frames, destruction, instantiation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

internal static class Scene
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();

    // ---- messages ----
    static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    internal static MethodInfo FindMethod(Type t, string name)
    {
        if (methods.TryGetValue((t, name), out var m)) return m;
        for (var k = t; m is null && k is not null && k != typeof(MonoBehaviour) && k != typeof(object); k = k.BaseType)
            m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
        return methods[(t, name)] = m;
    }
    internal static void Call(MonoBehaviour b, string name)
    {
        var m = FindMethod(b.GetType(), name);
        if (m is null) return;
        object r;
        // As the engine does, an exception in a message is logged and the frame goes on.
        try { r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
        catch (Exception ex) { Debug.LogError($"{ex.GetType().Name} in {b.GetType().Name}.{name}: {ex.Message}"); return; }
        if (r is IEnumerator e && b.gameObject.activeInHierarchy) b.StartCoroutine(e);
    }

    // Brings the messages of an object and its children up to date with their active/enabled state.
    internal static void Refresh(GameObject g)
    {
        if (g.destroyed || !g.inScene) return;
        foreach (var c in g.comps.ToArray()) RefreshComponent(c);
        foreach (var ch in g.transform.children.ToArray()) Refresh(ch.gameObject);
    }
    internal static void RefreshComponent(Component c)
    {
        if (c.destroyed || c is not MonoBehaviour m || !c.go.inScene) return;
        if (c.go.activeInHierarchy && !m.awoken)
        {
            m.awoken = true;
            Call(m, "Awake");
            if (m.destroyed) return;
        }
        bool want = m.enabled && c.go.activeInHierarchy;
        if (want && !m.onEnabled) { m.onEnabled = true; Call(m, "OnEnable"); }
        else if (!want && m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
        if (!c.go.activeInHierarchy) m.StopAllCoroutines();
    }

    internal static Component AddComponentRaw(GameObject g, Type t)
    {
        if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract) throw new ArgumentException($"{t.Name} is not a component type");
        if (t == typeof(Transform)) return g.transform;
        var c = (Component)Activator.CreateInstance(t, true);
        c.go = g;
        g.comps.Add(c);
        return c;
    }

    // ---- destruction ----
    internal static void MarkDestroy(Object o, float t) => doomed.Add((o, Time.timeD + t));

    internal static void DestroyNow(Object o)
    {
        if (o.destroyed) return;
        switch (o)
        {
            case Transform t: Debug.LogError("Destroying the transform component is not allowed."); return;
            case GameObject g:
                if (g.dying) return;
                var all = g.Walk(true).ToList();
                foreach (var x in all) x.dying = true;
                var behaviours = all.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToList();
                foreach (var b in behaviours) b.StopAllCoroutines();
                foreach (var b in behaviours) if (!b.destroyed && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                foreach (var b in behaviours) if (!b.destroyed && b.awoken) Call(b, "OnDestroy");
                g.transform.parent?.children.Remove(g.transform);
                foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
                objects.RemoveAll(x => x.destroyed);
                return;
            case Component c:
                if (c is MonoBehaviour m)
                {
                    m.StopAllCoroutines();
                    if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                    if (m.awoken && !m.destroyed) Call(m, "OnDestroy");
                }
                c.destroyed = true;
                c.go?.comps.Remove(c);
                return;
            default: o.destroyed = true; return;
        }
    }

    internal static void ProcessDestroys()
    {
        var due = doomed.Where(d => d.at <= Time.timeD + 1e-6).ToList();
        doomed.RemoveAll(d => d.at <= Time.timeD + 1e-6);
        foreach (var d in due) DestroyNow(d.obj);
    }

    // Silently drops everything (EngineHost.Reset).
    internal static void Clear()
    {
        foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
        objects.Clear(); coroutines.Clear(); doomed.Clear();
    }

    // ---- instantiation ----
    internal static Object Instantiate(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
    {
        if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.gameObject;
        // Unlike Unity, which can clone any live object or component, this stub copies only a
        // loaded prefab that is outside the scene and has no parent, and it throws
        // NotSupportedException for anything else.
        if (src?.def is null || src.inScene || src.transform.parent is not null) throw new NotSupportedException("Instantiate: only a loaded prefab can be copied");
        var built = Prefabs.Build(src.def);
        built.name = src.name + "(Clone)";
        if (parent is not null) built.transform.SetParent(parent, worldStays);
        if (at is not null) { built.transform.position = at.Value.pos; built.transform.rotation = at.Value.rot; }
        foreach (var g in built.Walk(true)) { g.inScene = true; objects.Add(g); }
        Refresh(built);
        return original is Component oc ? built.GetComponent(oc.GetType()) : built;
    }

    internal static IEnumerable<Object> FindObjects(Type t)
    {
        foreach (var g in objects.ToArray())
        {
            if (g.destroyed || !g.activeInHierarchy) continue;
            if (t.IsInstanceOfType(g)) yield return g;
            foreach (var c in g.comps.ToArray()) if (!c.destroyed && t.IsInstanceOfType(c)) yield return c;
        }
    }

    // ---- one frame ----
    internal static List<MonoBehaviour> Behaviours() =>
        objects.ToArray().SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().ToList();

    /// <summary>
    /// Each frame is one fixed EngineHost.FrameDuration step. Unlike Unity, no FixedUpdate or
    /// physics step ever runs.
    /// </summary>
    internal static void Frame()
    {
        Time.Advance(EngineHost.FrameDuration);
        var list = Behaviours();
        foreach (var b in list)
            if (!b.destroyed && !b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
        foreach (var b in list) if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "Update");
        RunCoroutines();
        DG.Tweening.Tween.TickAll();
        foreach (var b in list) if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
        GUI.Labels.Clear();
        // OnGUI runs exactly once per frame here, after LateUpdate; Unity calls it once or more
        // per frame, once for each GUI event such as layout and repaint.
        foreach (var b in Behaviours()) if (!b.destroyed && b.isActiveAndEnabled) Call(b, "OnGUI");
        ProcessDestroys();
        coroutines.RemoveAll(c => c.done);
    }

    static void RunCoroutines()
    {
        foreach (var co in coroutines.ToArray())
        {
            if (co.done) continue;
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.Stop(); continue; }
            if (co.Ready()) co.Advance();
        }
    }
}
