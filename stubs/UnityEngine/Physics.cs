// Stand-in for Unity's physics, plain: axis-aligned boxes that report trigger and collision contacts; no forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => go.GetComponentInParent<Rigidbody>();
        internal virtual bool Box(out Vector3 min, out Vector3 max) { min = max = default; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        // The world-space box around the (scaled, rotated) collider.
        internal override bool Box(out Vector3 min, out Vector3 max)
        {
            var t = transform;
            Vector3 c = t.TransformPoint(center), h = Vector3.Scale(size, t.lossyScale) * 0.5f;
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
            // Takes the extent of the rotated box along each world axis, so a turned collider
            // meets others as this larger axis-aligned box, unlike Unity, which tests the box as
            // turned.
            var e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            min = c - e;
            max = c + e;
            return true;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => (collider.attachedRigidbody ?? (Component)collider).gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public static class Physics
    {
        // Pairs in contact after the last step, with whether they met as triggers.
        static Dictionary<(int, int), (Component a, Component b, bool trig)> touching = new Dictionary<(int, int), (Component, Component, bool)>();

        static bool On(Component c) => c && !Engine.Dead(c) && !c.go.prefab && c.go.activeInHierarchy
            && (c is Collider || ((Behaviour)c).enabled);

        // One physics step: pairs with a rigidbody on either side (any 2D pair with a trigger) send enter and exit.
        internal static void Step()
        {
            var all = new List<(Component c, Rigidbody body, Vector3 min, Vector3 max)>();
            foreach (var g in Engine.Live())
                foreach (var c in g.comps)
                    if (c is BoxCollider k && On(k)) { k.Box(out var min, out var max); all.Add((k, k.attachedRigidbody, min, max)); }
                    else if (c is BoxCollider2D p && On(p))
                    {
                        Vector2 m = p.transform.position, h = Vector2.Scale(p.size, p.transform.lossyScale) * 0.5f;
                        all.Add((p, null, m - h, m + h));
                    }
            var now = new Dictionary<(int, int), (Component a, Component b, bool trig)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    bool flat = a.c is Collider2D;
                    if (flat != b.c is Collider2D) continue;
                    if (!(a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && (flat || a.min.z < b.max.z && b.min.z < a.max.z))) continue;
                    bool trig = flat ? ((Collider2D)a.c).isTrigger || ((Collider2D)b.c).isTrigger : ((Collider)a.c).isTrigger || ((Collider)b.c).isTrigger;
                    // isKinematic is never read here, so two kinematic bodies still get collision
                    // messages, where Unity gives them trigger messages only. 2D triggers need no
                    // Rigidbody2D here, unlike Unity.
                    if (flat ? !trig : a.body == null && b.body == null || a.body == b.body) continue;
                    now[(Math.Min(a.c.GetInstanceID(), b.c.GetInstanceID()), Math.Max(a.c.GetInstanceID(), b.c.GetInstanceID()))] = (a.c, b.c, trig);
                }
            foreach (var kv in touching)
                if (!now.TryGetValue(kv.Key, out var n) || n.trig != kv.Value.trig)
                {
                    // 2D pairs never get OnTriggerExit2D here, and no pair gets Stay messages,
                    // though Unity sends both.
                    if (kv.Value.a is Collider) Send(kv.Value.a, kv.Value.b, kv.Value.trig ? Msg.OnTriggerExit : Msg.OnCollisionExit);
                    if (n.a != null) Send(n.a, n.b, n.trig ? Msg.OnTriggerEnter : Msg.OnCollisionEnter);
                }
            foreach (var kv in now)
                if (!touching.ContainsKey(kv.Key))
                    Send(kv.Value.a, kv.Value.b, kv.Value.a is Collider2D ? Msg.OnTriggerEnter2D : kv.Value.trig ? Msg.OnTriggerEnter : Msg.OnCollisionEnter);
            touching = now;
        }

        // Both sides hear of it: the collider's object and its rigidbody's object (also disabled behaviours).
        static void Send(Component a, Component b, Msg msg)
        {
            Tell(a, b, msg);
            Tell(b, a, msg);
        }

        static void Tell(Component self, Component other, Msg msg)
        {
            if (!self || !self.go.activeInHierarchy || Engine.Dead(self)) return;
            object arg = msg == Msg.OnCollisionEnter || msg == Msg.OnCollisionExit ? new Collision { collider = (Collider)other } : (object)other;
            var body = (self as Collider)?.attachedRigidbody;
            foreach (var g in body != null && body.go != self.go ? new[] { self.go, body.go } : new[] { self.go })
                foreach (var c in g.comps.ToArray())
                    if (c is Behaviour b && b.awoken && !Engine.Dead(b)) Engine.Call(b, msg, arg);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            bool any = false;
            foreach (var g in Engine.Live())
                if ((layerMask & (1 << g.layer)) != 0)
                    foreach (var c in g.comps)
                        if (c is Collider k && On(k) && k.Box(out var min, out var max) && Slab(origin, d, min, max, out float t)
                            && t <= maxDistance && (!any || t < hitInfo.distance))
                        {
                            any = true;
                            hitInfo = new RaycastHit { distance = t };
                        }
            return any;
        }

        static bool Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float near)
        {
            // Starting lo at 0 makes an origin inside a box a hit at distance 0, whereas Unity's
            // Raycast ignores colliders it starts inside.
            float lo = 0, hi = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float oi = o[i], di = d[i];
                if (Mathf.Abs(di) < 1e-8f) { if (oi < min[i] || oi > max[i]) { near = 0; return false; } continue; }
                float t1 = (min[i] - oi) / di, t2 = (max[i] - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                lo = Mathf.Max(lo, t1);
                hi = Mathf.Min(hi, t2);
                if (lo > hi) { near = 0; return false; }
            }
            near = lo;
            return true;
        }
    }
}
