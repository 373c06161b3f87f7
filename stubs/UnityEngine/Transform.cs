// Stand-in for Unity's Transform and RectTransform: hierarchy and local/world placement.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform par;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => par; set => SetParent(value); }
        public Transform root => par == null ? this : par.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public Vector3 position
        {
            get => par == null ? localPosition : par.TransformPoint(localPosition);
            set => localPosition = par == null ? value : par.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => par == null ? localRotation : par.rotation * localRotation;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        }
        static Vector3 Div(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = Div(scale, par == null ? Vector3.one : par.lossyScale);
            }
            if (was != go.activeInHierarchy) Engine.Sync(go);
        }

        // Re-links the hierarchy only: no placement, no messages.
        internal void Attach(Transform p)
        {
            if (par != null) par.children.Remove(this); else Engine.roots.Remove(go);
            par = p;
            if (p != null) { p.children.Add(this); go.prefab = p.go.prefab; } else Engine.roots.Add(go);
        }

        internal void Take(Transform t)
        {
            localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale;
            par = t.par; children = t.children;
            if (par != null) par.children[par.children.IndexOf(t)] = this;
            foreach (var c in children) c.par = this;
        }

        public void SetAsLastSibling()
        {
            var l = par != null ? par.children : null;
            if (l != null) { l.Remove(this); l.Add(this); }
        }

        // Finds a child by name, or by a path of names such as "Body/Light".
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform found = null;
                foreach (var c in t.children) if (c.go.name == part) { found = c; break; }
                if ((t = found) == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);

        // In the object's own space, as Unity's default is.
        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(Vector3 e) => localRotation *= Quaternion.Euler(e);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => localRotation *= Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
