// Stand-in for Unity's Component, Behaviour and MonoBehaviour: no engine runs here. The lifecycle
// messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), Invoke and coroutines are driven
// by EngineHost's frame loop.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        /// <summary>
        /// In Unity every component has a GameObject; here a component without one reads and writes
        /// the name stored on the object itself.
        /// </summary>
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>()
        {
            if (go == null) return default;
            foreach (var c in go.comps) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type)
        {
            if (go == null) return null;
            foreach (var c in go.comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set { if (on == value) return; on = value; if (this is MonoBehaviour m && go != null) EngineHost.RefreshOne(m); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;

        public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time);
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
    }
}
