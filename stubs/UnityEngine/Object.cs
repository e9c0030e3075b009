// Stand-in for Unity's Object: no engine runs here. Keeps the name, the destroyed state that makes
// a destroyed object compare equal to null, Instantiate (clones a hierarchy, remapping references
// inside it by reflection) and Destroy (takes effect at the end of the frame, see EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objName = "";
        [NonSerialized] internal bool destroyed;
        public virtual string name { get => objName; set => objName = value; }

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the bare name, while Unity's ToString gives the name followed by the type in
        /// parentheses.
        /// </summary>
        public override string ToString() => name;
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (T)CopyObject(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component oc) CopyFields(oc, pair.Value, oc.GetType(), map);
            root.transform.position = position;
            root.transform.rotation = rotation;
            EngineHost.Refresh(root);
            return (T)map[original];
        }

        // Builds the clone objects and components (no lifecycle yet) and records original -> clone.
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { self = src.self };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        static Object CopyObject(Object o)
        {
            // Objects outside a hierarchy are copied shallowly here, so their reference fields
            // stay shared, while Unity copies them by serialization.
            var copy = (Object)memberwiseClone.Invoke(o, null);
            copy.name = o.name + "(Clone)";
            return copy;
        }

        static readonly MethodInfo memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Copies every writable field not marked [NonSerialized], private ones included, while
            // Unity copies only serialized fields (public, or marked [SerializeField]).
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        // References inside the original hierarchy point at their clones; arrays and lists are copied;
        // [Serializable] classes of this assembly (such as NGUI's EventDelegate) are copied by value.
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var r)) return r;
            if (v is Object || v is string) return v;
            var t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(Remap(e, map));
                return nl;
            }
            // [Serializable] classes from other assemblies stay shared by reference here, while
            // Unity copies serializable classes by value wherever they are declared.
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Object).Assembly)
            {
                var copy = memberwiseClone.Invoke(v, null);
                map[v] = copy;
                CopyFields(v, copy, t, map);
                return copy;
            }
            return v;
        }
    }
}
