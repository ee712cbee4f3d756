// Stand-in for Unity's Transform and RectTransform: a hierarchy of local position, rotation and
// scale, with world values worked out through the parents (scale applied per axis).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            localPos = t.localPos; localRot = t.localRot; localScl = t.localScl;
            parentTr = t.parentTr;
            children.AddRange(t.children);
            foreach (Transform c in children) c.parentTr = this;
            if (parentTr != null) parentTr.children[parentTr.children.IndexOf(t)] = this;
        }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }

        /// <summary>World position, rotation and scale, worked out once down the chain of parents.</summary>
        void World(out Vector3 pos, out Quaternion rot, out Vector3 scl)
        {
            if (parentTr == null) { pos = localPos; rot = localRot; scl = localScl; return; }
            parentTr.World(out pos, out rot, out scl);
            pos = pos + rot * Vector3.Scale(scl, localPos);
            rot = rot * localRot;
            scl = Vector3.Scale(scl, localScl);
        }

        /// <summary>
        /// Multiplies scales axis by axis and leaves rotation out, so under a rotated parent it can
        /// differ from Unity's lossyScale, which takes the rotation into account.
        /// </summary>
        public Vector3 lossyScale
        {
            get { Vector3 p, s; Quaternion r; World(out p, out r, out s); return s; }
        }

        public Vector3 position
        {
            get { Vector3 p, s; Quaternion r; World(out p, out r, out s); return p; }
            set { localPos = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { Vector3 p, s; Quaternion r; World(out p, out r, out s); return r; }
            set { localRot = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 pos, s;
            Quaternion rot;
            World(out pos, out rot, out s);
            Vector3 v = Quaternion.Inverse(rot) * (p - pos);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 wp = position;
            Quaternion wr = rotation;
            if (parentTr != null) parentTr.children.Remove(this);
            else Engine.roots.Remove(go);
            parentTr = p;
            if (p != null) p.children.Add(this);
            else Engine.roots.Add(go);
            if (worldPositionStays) { position = wp; rotation = wr; }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTr != null) t = t.parentTr;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children)
                    if (c.go.name == part && !c.go.destroyed) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir);
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

        public new T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public new T[] GetComponentsInChildren<T>()
        {
            List<T> r = new List<T>();
            Collect(this, r);
            return r.ToArray();
        }

        static void Collect<T>(Transform t, List<T> r)
        {
            if (!t.go.activeInHierarchy && !t.go.asset) return;
            foreach (Component c in t.go.components)
                if (c is T x && c.IsAlive) r.Add(x);
            foreach (Transform ch in t.children) Collect(ch, r);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }
}
