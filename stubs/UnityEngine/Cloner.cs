// Stand-in for the copy Object.Instantiate makes: the hierarchy with its components, field by field as Unity's
// serialization copies them; references into the original point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Unity's serialized fields; the stand-in's own component state (declared in this assembly) counts too.
        internal static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Cloner).Assembly);

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject || original is Component)
            {
                GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
                var map = new Dictionary<Object, Object>();
                PlayerLoop.hold++;
                GameObject copy;
                try
                {
                    copy = Copy(src, map);
                    copy.name = src.name + "(Clone)";
                    foreach (KeyValuePair<Object, Object> p in map)
                        if (p.Key is Component c && !(c is Transform)) CopyFields(c, (Component)p.Value, map);
                    copy.transform.SetParent(parent, false);
                }
                finally { PlayerLoop.hold--; }
                PlayerLoop.WakePending();
                return map[original];
            }
            // A shallow copy, so arrays and lists held by the asset stay shared with the original,
            // whereas Unity's Instantiate copies its serialized data.
            var asset = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            asset.name = original.name + "(Clone)";
            return asset;
        }


        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { self = src.self, scene = src.scene };
            map[src] = g;
            Transform s = src.transform, t = g.transform;
            map[s] = t;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            foreach (Component c in src.Live)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.blank = c.blank;
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                g.Attach(n);
                PlayerLoop.Added(n);
                map[c] = n;
            }
            foreach (Transform child in s.children)
                if (!child.destroyed) Copy(child.gameObject, map).transform.SetParent(t, false);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) n.Add(Remap(e, map));
                return n;
            }
            // Anything other than a Unity Object, an array or a List<T> keeps its reference, so a
            // [Serializable] class instance or a Dictionary ends up shared by the original and the
            // copy. Unity deep-copies the former and does not copy the latter.
            return v;
        }
    }
}
