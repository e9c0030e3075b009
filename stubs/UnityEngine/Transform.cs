// Stand-in for Unity's Transform: no engine runs here. Holds the hierarchy (parent, children) and a
// local position/scale; world position is parent position + parent scale * local position (nothing
// is rotated here, so rotation is only kept).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component, IEnumerable
    {
        [NonSerialized] Transform par;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => par;
            set
            {
                var world = position;
                SetParentRaw(value);
                // Only the world position is kept when reparenting, so world scale changes with
                // the new parent's scale, while Unity's parent setter also adjusts localScale and
                // rotation to keep them.
                position = world;
                EngineHost.Refresh(gameObject);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (par == value) return;
            for (var t = value; t != null; t = t.par)
                if (t == this) throw new InvalidOperationException("Cannot make a transform its own descendant.");
            if (par != null) par.children.Remove(this); else EngineHost.roots.Remove(gameObject);
            par = value;
            if (par != null) par.children.Add(this); else if (!gameObject.destroyed) EngineHost.roots.Add(gameObject);
        }

        public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);

        public Vector3 position
        {
            get => par == null ? localPosition : par.position + Vector3.Scale(par.lossyScale, localPosition);
            set
            {
                if (par == null) { localPosition = value; return; }
                Vector3 s = par.lossyScale, d = value - par.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        // Path of child names ("a/b"), inactive children included.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }
}
