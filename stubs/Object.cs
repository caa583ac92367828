// Stand-in for the Unity engine: Object, GameObject, Component and Behaviour, with the scene they live in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    static int nextId;
    readonly int id = ++nextId;
    internal bool destroyed;
    string _name = "";
    public virtual string name { get => _name; set => _name = value ?? ""; }

    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
    public override int GetHashCode() => id;
    public override string ToString() => $"{name} ({GetType().FullName})";

    public static void Destroy(Object obj) { if (!Dead(obj)) Scene.MarkDestroy(obj, 0f); }
    public static void DestroyImmediate(Object obj) { if (!Dead(obj)) Scene.DestroyNow(obj); }
    public static void DontDestroyOnLoad(Object obj)
    {
        var go = obj as GameObject ?? (obj as Component)?.gameObject;
        // The root of the object's hierarchy is marked even when this is called on a child, unlike
        // Unity, which applies DontDestroyOnLoad only to root objects and warns for others.
        if (go is not null) go.transform.root.gameObject.keep = true;
    }

    // A new copy built from the prefab definition of the original (a loaded prefab, or a component on its root).
    public static T Instantiate<T>(T original) where T : Object => (T)Scene.Instantiate(original, null, false, null);
    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Scene.Instantiate(original, parent, false, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Scene.Instantiate(original, null, false, (position, rotation));
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new List<Component>();
    internal bool active = true, inScene, keep, dying;
    internal PrefabDef def;      // the prefab definition of a loaded prefab's root
    public Transform transform { get; private set; }
    public string tag { get; set; } = "Untagged";

    public GameObject(string name) : this(name, true) { }
    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        transform = new Transform { go = this };
        comps.Add(transform);
        if (inScene) { this.inScene = true; Scene.objects.Add(this); }
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => inScene && !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        if (active == value) return;
        active = value;
        if (inScene) Scene.Refresh(this);
    }

    public Component GetComponent(Type t) { foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c; return null; }
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public T[] GetComponents<T>() => comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => Walk(false).SelectMany(g => g.GetComponents<T>()).ToArray();
    // This object and its descendants (only active ones unless includeInactive; templates count as active).
    internal IEnumerable<GameObject> Walk(bool includeInactive)
    {
        if (!includeInactive && !(inScene ? activeInHierarchy : active)) yield break;
        yield return this;
        foreach (var ch in transform.children.ToArray())
            foreach (var g in ch.gameObject.Walk(includeInactive)) yield return g;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type t)
    {
        var c = Scene.AddComponentRaw(this, t);
        if (inScene) Scene.Refresh(this);
        return c;
    }

    public static GameObject Find(string name)
    {
        string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return null;
        foreach (var g in Scene.objects.ToArray())
        {
            if (g.destroyed || !g.activeInHierarchy || g.name != parts[^1]) continue;
            var t = g.transform; bool ok = true;
            for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t is not null && t.name == parts[i]; }
            if (ok && (!name.StartsWith("/") || t.parent is null)) return g;
        }
        return null;
    }
    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    /// <summary>
    /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
}

public class Component : Object
{
    internal GameObject go;
    internal bool awoken, onEnabled, started;
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public override string name { get => go?.name ?? ""; set => go.name = value; }
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
}

public class Behaviour : Component
{
    bool _enabled = true;
    public bool enabled
    {
        get => _enabled;
        set { if (_enabled == value) return; _enabled = value; if (go is not null && go.inScene) Scene.RefreshComponent(this); }
    }
    public bool isActiveAndEnabled => _enabled && go is not null && go.activeInHierarchy;
}
