// Stand-in for the Unity engine: Instantiate of a live object that was not built from a prefab (a copy of its serialized state).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject CopyGo(GameObject s, Transform parent)
            {
                var g = new GameObject(s.name, false) { active = s.active, tag = s.tag, layer = s.layer };
                map[s] = g; map[s.transform] = g.transform;
                var t = g.transform; t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
                if (parent is not null) t.SetParent(parent, false);
                foreach (var c in s.comps)
                {
                    if (c is Transform || c.destroyed) continue;
                    var n = Scene.AddComponentRaw(g, c.GetType());
                    map[c] = n; pairs.Add((c, n));
                }
                foreach (var ch in s.transform.children.ToArray()) CopyGo(ch.gameObject, t);
                return g;
            }
            var root = CopyGo(src, null);
            foreach (var (from, to) in pairs)
            {
                bool engine = from.GetType().Assembly == typeof(Object).Assembly;
                foreach (var f in Assets.Fields(from.GetType()))
                {
                    if (f.IsStatic || f.IsInitOnly || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                    // Engine components: their plain state; game components: their serialized fields.
                    if (engine ? typeof(IEnumerable).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string) || typeof(UnityEventBase).IsAssignableFrom(f.FieldType)
                               : !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Copy(f.GetValue(from), f.FieldType, map, 0));
                }
            }
            return root;
        }

        static object Copy(object v, Type t, Dictionary<Object, Object> map, int depth)
        {
            if (v is null || depth > 7) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is UnityEventBase) return Activator.CreateInstance(v.GetType(), true);
            var vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || v is decimal) return v;
            if (v is Array a)
            {
                var r = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), vt.GetElementType(), map, depth + 1), i);
                return r;
            }
            if (v is IList l && vt.IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(vt);
                foreach (var x in l) r.Add(Copy(x, vt.GetGenericArguments()[0], map, depth + 1));
                return r;
            }
            if (v is IDictionary || vt.IsValueType) return v;
            var c = Activator.CreateInstance(vt, true);
            foreach (var f in Assets.Fields(vt)) if (!f.IsStatic) f.SetValue(c, Copy(f.GetValue(v), f.FieldType, map, depth + 1));
            return c;
        }
    }
}
