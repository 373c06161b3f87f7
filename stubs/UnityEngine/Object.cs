// Stand-in for Unity's Object: fake null, deferred Destroy, Instantiate with reference remapping, Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        public virtual string name { get; set; }
        public int GetInstanceID() => id;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !this;
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().Name + ")";

        // Takes effect at the end of the frame; from now on the object gets no more frame messages.
        public static void Destroy(GameObject obj)
        {
            if (!obj || obj.pending) return;
            foreach (var g in obj.Tree()) g.pending = true;
            Engine.toDestroy.Add(obj);
        }
        public static void Destroy(GameObject obj, float t) { if (obj) Engine.timed.Add((Time.time + t, obj)); }
        public static void DontDestroyOnLoad(GameObject obj) => obj.transform.root.gameObject.keep = true;

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? (Object)a.GetValue(0) : null; }
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
        // Components (or GameObjects) of live, active scene objects, as an array of the asked type.
        public static Object[] FindObjectsOfType(Type type)
        {
            var l = new List<Object>();
            foreach (var go in Engine.Live())
            {
                if (go.pending || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) l.Add(go);
                foreach (var c in go.comps) if (type.IsInstanceOfType(c)) l.Add(c);
            }
            var a = (Object[])Array.CreateInstance(type, l.Count);
            l.CopyTo(a);
            return a;
        }

        public static GameObject Instantiate(GameObject original) => Copy(original, null, false, default, default);
        public static GameObject Instantiate(GameObject original, Transform parent) => Copy(original, parent, false, default, default);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Copy(original, null, true, position, rotation);

        // Deep-copies the hierarchy of original; references into it are pointed at the copy's own objects.
        static GameObject Copy(GameObject src, Transform parent, bool place, Vector3 pos, Quaternion rot)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, map);
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, kv.Value, c.GetType(), map);
                    if (c is Behaviour b) ((Behaviour)kv.Value).on = b.on;
                }
            copy.name = src.name + "(Clone)";
            var t = copy.transform;
            if (parent != null) t.Attach(parent);
            if (place) { t.position = pos; t.rotation = rot; }
            else if (parent == null && src.transform.parent != null) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
            Engine.Sync(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            // Of a RectTransform only sizeDelta reaches the copy. Unity's copy also keeps anchors,
            // pivot and the rest of the RectTransform.
            if (src.transform is RectTransform r) ((RectTransform)g.AddComponent(typeof(RectTransform))).sizeDelta = r.sizeDelta;
            map[src] = g;
            map[src.transform] = g.transform;
            var s = src.transform;
            g.transform.localPosition = s.localPosition;
            g.transform.localRotation = s.localRotation;
            g.transform.localScale = s.localScale;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var ch in s.children) CopyTree(ch.gameObject, map).transform.Attach(g.transform);
            return g;
        }

        static bool IsEngine(Type t) => t.Assembly == typeof(Object).Assembly;

        // Unity serializes public fields and [SerializeField] ones of serializable types; engine parts copy whole.
        static bool Serialized(FieldInfo f, bool all)
        {
            if (all) return true;
            if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) return false;
            var t = f.FieldType;
            while (t.IsArray) t = t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) t = t.GetGenericArguments()[0];
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsEngine(t) || Plain(t);
        }

        static bool Plain(Type t) => !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !(t.Namespace ?? "").StartsWith("System");

        static void CopyFields(object src, object dst, Type t, Dictionary<object, object> map)
        {
            for (; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
                && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool whole = IsEngine(t);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, whole)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null reference stays null in the copy. Unity's serializer fills a null field of a
            // serializable plain class with a new instance.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Object) return v;
            var t = v.GetType();
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(CopyValue(x, map));
                return l;
            }
            if (v is Delegate d)
            {
                Delegate r = null;
                foreach (var p in d.GetInvocationList())
                    r = Delegate.Combine(r, p.Target != null && map.TryGetValue(p.Target, out var nt) && nt is Object
                        ? Delegate.CreateDelegate(t, nt, p.Method) : p);
                return r;
            }
            if (!IsEngine(t) && !Plain(t)) return v;
            var o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            // Recording the copy in map makes two fields that shared one plain object share one
            // copy. Unity serializes such objects by value, so in its copy each field gets its own
            // object.
            map[v] = o;
            CopyFields(v, o, t, map);
            return o;
        }
    }
}
