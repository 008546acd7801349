// Plain stand-in of the Unity engine (not Unity): Object, GameObject, Component, Behaviour, MonoBehaviour, Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public override string ToString() { return name; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed;
            bool bn = (object)b == null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object o)
        {
            if ((object)o != null) Host.pendingDestroy.Add(o);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject g) return CloneTree(g) as T;
            // Unity's Instantiate also clones a component (copying its whole game object and
            // returning the copy's component of that type) and other assets; this stub throws for
            // anything but a game object.
            throw new ArgumentException("the stand-in only instantiates game objects");
        }

        static GameObject CloneTree(GameObject g)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneObject(g, null, map);
            root.name = g.name + "(Clone)";
            root.transform.local = g.transform.position;
            foreach (var pair in map)
                if (pair.Key is Component oc && !(oc is Transform)) CopyFields(oc, (Component)pair.Value, map);
            return root;
        }

        // New objects and components of the same types (constructors run); fields are copied afterwards.
        static GameObject CloneObject(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name);
            c.layer = g.layer;
            c.active = g.active;
            if (g.transform is RectTransform rt)
            {
                var nrt = c.AddComponent<RectTransform>();
                nrt.sizeDelta = rt.sizeDelta;
            }
            c.transform.local = g.transform.local;
            c.transform.localScale = g.transform.localScale;
            c.transform.eulerAngles = g.transform.eulerAngles;
            if (parent != null) { c.transform.parentT = parent; parent.children.Add(c.transform); }
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (var comp in g.components)
            {
                if (comp is Transform) continue;
                var nc = (Component)Activator.CreateInstance(comp.GetType());
                c.Attach(nc);
                map[comp] = nc;
            }
            foreach (var child in g.transform.children)
                CloneObject(child.gameObject, c.transform, map);
            return c;
        }

        // The fields a Unity serializer copies: public value types, strings, engine objects (re-pointed
        // into the clone), arrays of these, UnityEvents. Other class-typed fields keep their initializer.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                // Only public fields are read, so private fields marked SerializeField and List
                // fields are not copied here, unlike Unity's Instantiate, which copies both.
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    object v = f.GetValue(from);
                    Type ft = f.FieldType;
                    if (IsPlain(ft)) f.SetValue(to, v);
                    else if (typeof(Object).IsAssignableFrom(ft)) f.SetValue(to, Map((Object)v, map));
                    else if (ft.IsArray && (IsPlain(ft.GetElementType()) || typeof(Object).IsAssignableFrom(ft.GetElementType())))
                    {
                        if (v == null) { f.SetValue(to, null); continue; }
                        var a = (Array)((Array)v).Clone();
                        if (!IsPlain(ft.GetElementType()))
                            for (int i = 0; i < a.Length; i++) a.SetValue(Map((Object)a.GetValue(i), map), i);
                        f.SetValue(to, a);
                    }
                    else if (typeof(UnityEvent).IsAssignableFrom(ft) && v != null)
                    {
                        var e = (UnityEvent)Activator.CreateInstance(v.GetType());
                        e.listeners.AddRange(((UnityEvent)v).listeners);
                        f.SetValue(to, e);
                    }
                }
            }
        }

        static bool IsPlain(Type t) { return t.IsValueType || t == typeof(string); }

        static Object Map(Object o, Dictionary<Object, Object> map)
        {
            if ((object)o == null) return null;
            return map.TryGetValue(o, out Object n) ? n : o;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        internal bool active = true;
        internal bool inScene;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable message is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        // First component assignable to T (base types and interfaces included).
        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is Transform nt)
            {
                // A RectTransform replaces the plain Transform, as in Unity.
                Transform old = transform;
                nt.local = old.local; nt.localScale = old.localScale; nt.eulerAngles = old.eulerAngles;
                nt.parentT = old.parentT;
                if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = nt;
                nt.children = old.children;
                foreach (var ch in nt.children) ch.parentT = nt;
                nt.go = this;
                components[0] = nt;
                transform = nt;
                old.destroyed = true;
                return c;
            }
            Attach(c);
            return c;
        }

        // Active objects of the loaded scene only.
        public static GameObject Find(string name)
        {
            foreach (var g in Host.objects)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it sends no OnEnable or OnDisable message, unlike Unity's
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Call { target = this, method = methodName, due = Host.now + time, rate = -1 });
        }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Call { target = this, method = methodName, due = Host.now + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(c => ReferenceEquals(c.target, this) && c.method == methodName);
        }
    }
}
