// Stand-in for the Unity engine: Transform (hierarchy, positions, rotations; world position = parent's + local).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    Transform _parent;
    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Transform parent { get => _parent; set => SetParent(value, true); }
    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (ReferenceEquals(p, _parent)) return;
        for (var t = p; t is not null; t = t._parent)
            if (ReferenceEquals(t, this)) throw new InvalidOperationException("Cannot parent a transform to its own child");
        Vector3 pos = position; Quaternion rot = rotation; Vector3 sc = lossyScale;
        _parent?.children.Remove(this);
        _parent = p;
        p?.children.Add(this);
        if (worldPositionStays)
        {
            position = pos; rotation = rot;
            Vector3 ps = p is null ? Vector3.one : p.lossyScale;
            localScale = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
        }
        if (go.inScene) Scene.Refresh(go);
    }
    static float Div(float a, float b) => b == 0 ? a : a / b;

    public Transform root { get { var t = this; while (t._parent is not null) t = t._parent; return t; } }
    public int childCount => children.Count;
    public Transform GetChild(int i) => children[i];

    // Relative path through children names, inactive children included.
    public Transform Find(string path)
    {
        Transform t = this;
        foreach (var part in path.Split('/'))
        {
            Transform next = null;
            foreach (var c in t.children) if (!c.go.destroyed && c.go.name == part) { next = c; break; }
            if (next is null) return null;
            t = next;
        }
        return t;
    }

    public Vector3 position
    {
        // World position is the parent's position plus localPosition, ignoring the parent's
        // rotation and scale; Unity transforms localPosition by both.
        get => _parent is null ? localPosition : _parent.position + localPosition;
        set => localPosition = _parent is null ? value : value - _parent.position;
    }
    public Quaternion rotation
    {
        get => _parent is null ? localRotation : _parent.rotation * localRotation;
        set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
    public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, lossyScale);
}
