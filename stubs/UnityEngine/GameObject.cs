// Stand-in for Unity's GameObject: components, activity, tags.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true, keep, prefab, pending;
        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is kept here, while Unity throws when the tag is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }
        public override string name { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            comps.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get { for (var t = transform; t != null; t = t.par) if (!t.go.active) return false; return true; }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Sync(this);
        }

        public bool CompareTag(string t) => tag == t;

        // This object and all below it, depth first.
        internal List<GameObject> Tree(List<GameObject> l = null)
        {
            l ??= new List<GameObject>();
            l.Add(this);
            foreach (var c in transform.children) c.go.Tree(l);
            return l;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform) return transform;
                var rt = new RectTransform { go = this };
                rt.Take(transform);
                comps[0] = transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Engine.Sync(this);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.destroyed) return t; return default; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T t && !c.destroyed) l.Add(t); return l.ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            foreach (var g in Tree())
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.comps) if (c is T t && !c.destroyed) l.Add(t);
            return l.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, unlike Unity, whose default skips inactive
            // parents.
            for (var t = transform; t != null; t = t.par) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
    }
}
