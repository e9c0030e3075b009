// Stand-in for Unity's GameObject: no engine runs here. A new GameObject is a root of the one scene
// EngineHost keeps; it always has a Transform; AddComponent runs Awake/OnEnable when it is active.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal bool self = true;
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        [NonSerialized] readonly Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            EngineHost.roots.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => self;
        /// <summary>
        /// A destroyed object reads as inactive here, and SetActive on it returns without effect,
        /// while Unity throws MissingReferenceException on any access to a destroyed GameObject.
        /// </summary>
        public bool activeInHierarchy => self && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value || destroyed) return;
            self = value;
            EngineHost.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour m) EngineHost.behaviours.Add(m);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour m) EngineHost.RefreshOne(m);
            return c;
        }

        public T GetComponent<T>() => tr.GetComponent<T>();
        public Component GetComponent(Type type) => tr.GetComponent(type);

        // By name anywhere in the scene, or by path ("a/b/c"; a leading '/' means from a root).
        public static GameObject Find(string name)
        {
            string first = name.TrimStart('/'), rest = null;
            int slash = first.IndexOf('/');
            if (slash >= 0) { rest = first.Substring(slash + 1); first = first.Substring(0, slash); }
            foreach (var root in EngineHost.Roots)
            {
                var hit = FindIn(root.transform, first, rest, !name.StartsWith("/"));
                if (hit != null) return hit;
            }
            return null;
        }

        static GameObject FindIn(Transform t, string first, string rest, bool deep)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.gameObject.name == first)
            {
                var target = rest == null ? t : t.Find(rest);
                if (target != null && target.gameObject.activeInHierarchy) return target.gameObject;
            }
            if (deep)
                foreach (var c in t.children.ToArray())
                {
                    var hit = FindIn(c, first, rest, true);
                    if (hit != null) return hit;
                }
            return null;
        }
    }
}
