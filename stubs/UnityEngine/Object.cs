// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and Transform: the scene hierarchy
// (names, parents, activation, components, messages), with no rendering. Lifetime events go through PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) PlayerLoop.ScheduleDestroy(obj, t); }
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static Object FindObjectOfType(Type type) => PlayerLoop.FindObjects(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => PlayerLoop.FindObjects(typeof(T)).Cast<T>().ToArray();

        // Like Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// This uses the short type name, so a GameObject named Cube prints as "Cube (GameObject)".
        /// Unity prints the namespaced name, "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, scene, asset;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene = PlayerLoop.building;
            Attach(new Transform());
            PlayerLoop.objects.Add(this);
            foreach (Type t in components) AddComponent(t);
        }
        public GameObject() : this("New Game Object") { }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy
        {
            get
            {
                for (GameObject g = this; ; g = g.transform.parent.gameObject)
                {
                    if (!g.self || g.asset) return false;
                    if (g.transform.parent == null) return true;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) PlayerLoop.ActiveChanged(this, !was);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Unity returns null when no component matches. On a scene object, this passes the
            // type to SupplyBlank, which may add a new blank component instead.
            return scene ? PlayerLoop.SupplyBlank(this, type) : null;
        }
        internal IEnumerable<Component> Live => components.Where(c => !c.destroyed);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            PlayerLoop.Added(c);
            return c;
        }
        internal void Attach(Component c) { c.go = this; components.Add(c); }

        // Calls the method on every component that has it, with the value when it takes a parameter.
        // Like Unity, an inactive object gets no messages.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (Component c in Live.ToList())
            {
                MethodInfo m = PlayerLoop.FindMethod(c.GetType(), methodName, true);
                if (m == null) continue;
                found = true;
                PlayerLoop.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject g in PlayerLoop.objects.ToList())
            {
                if (g.destroyed || !g.activeInHierarchy || g.name != path[path.Length - 1]) continue;
                Transform t = g.transform;
                int i = path.Length - 1;
                while (i > 0 && t.parent != null && t.parent.name == path[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!name.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool blank;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        // Active objects only, this one included, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                if (!t.gameObject.activeInHierarchy) return;
                found.AddRange(t.gameObject.Live.OfType<T>());
                foreach (Transform c in t.children.ToList()) Walk(c);
            }
            Walk(transform);
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; PlayerLoop.EnabledChanged(this); }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        /// <summary>
        /// This is read-only here, and lossyScale below is private. In Unity, lossyScale is public
        /// and rotation can also be set.
        /// </summary>
        public Quaternion rotation => parentT == null ? localRotation : parentT.rotation * localRotation;
        Vector3 lossyScale => parentT == null ? localScale : Scale(parentT.lossyScale, localScale);
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Scale(localScale, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(localRotation) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localRotation = p == null ? rot : Quaternion.Inverse(p.rotation) * rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (was != gameObject.activeInHierarchy) PlayerLoop.ActiveChanged(gameObject, !was);
        }

        public int childCount => children.Count;
        // A scene object lacking the child gets blank ones (see PlayerLoop); otherwise out of range throws.
        public Transform GetChild(int index)
        {
            while (index >= children.Count && index >= 0 && gameObject.scene) PlayerLoop.Blank("child" + children.Count, this);
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.children.FirstOrDefault(c => c.name == part);
                // Unity's Transform.Find returns null for a missing child. On a scene object, this
                // makes a blank child instead, so each remaining path segment is made blank as
                // well.
                if (next == null && t.gameObject.scene) next = PlayerLoop.Blank(part, t).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }
}
