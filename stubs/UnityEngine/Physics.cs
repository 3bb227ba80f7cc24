// Stand-in for UnityEngine's physics: colliders, Rigidbody, Physics queries and trigger messages; MovePosition stops at walls (no other collision response).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { Collide = 2 }

    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        internal Collider col;
        public Collider collider => col;
        public Vector3 point { get; set; }
    }

    // A collider's shape in world space: sphere (a = 0), capsule (segment c-a..c+a) or oriented box.
    internal struct WShape
    {
        public bool box;
        public Vector3 c, a, half;
        public Quaternion rot;
        public float r, bound;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        static int nextId;
        internal readonly int id = ++nextId;
        internal static readonly List<Collider> all = new List<Collider>();

        public Collider() { all.Add(this); }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Live => this != null && enabled && gameObject != null && gameObject.activeInHierarchy;
        internal virtual WShape Shape() => default;

        internal static float MaxAbs(float x, float y) => Math.Max(Math.Abs(x), Math.Abs(y));
        internal static float Comp(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override WShape Shape()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * MaxAbs(MaxAbs(s.x, s.y), s.z);
            return new WShape { c = transform.TransformPoint(center), r = r, bound = r };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override WShape Shape()
        {
            Vector3 s = transform.lossyScale;
            Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            return new WShape { box = true, c = transform.TransformPoint(center), half = h, rot = transform.rotation, bound = h.magnitude };
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;

        internal override WShape Shape()
        {
            Vector3 s = transform.lossyScale;
            int i = direction, j = (direction + 1) % 3, k = (direction + 2) % 3;
            float r = radius * MaxAbs(Comp(s, j), Comp(s, k));
            float hh = Math.Max(height * Math.Abs(Comp(s, i)) * 0.5f - r, 0f);
            Vector3 axis = i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward;
            Vector3 a = transform.rotation * axis * hh;
            return new WShape { c = transform.TransformPoint(center), a = a, r = r, bound = hh + r };
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1f;

        // As Unity's physics stops a body at a wall: the move goes no further into a solid collider that doesn't move
        // than the body already was; tried whole, then along x or z alone (sliding along the wall), else the body stays.
        public void MovePosition(Vector3 position)
        {
            Vector3 from = transform.position;
            foreach (Vector3 p in new[] { position, new Vector3(position.x, position.y, from.z), new Vector3(from.x, position.y, position.z) })
            {
                transform.position = p;
                if (!Physics.Blocked(this, from - p)) return;
            }
            transform.position = from;
        }
        public void AddForce(Vector3 force) { velocity += force / mass; }
        public void AddTorque(Vector3 torque) { }
    }

    public static class Physics
    {
        public const int AllLayers = ~0;

        struct Pair : IEquatable<Pair>
        {
            public Collider a, b;
            public bool Equals(Pair o) => ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b);
            public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) * 31 + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b);
        }

        static HashSet<Pair> touching = new HashSet<Pair>();

        static List<Collider> LiveColliders()
        {
            Collider.all.RemoveAll(c => c == null);
            return Collider.all.FindAll(c => c.Live);
        }

        static bool Accept(Collider c, int layerMask) => (layerMask & (1 << c.gameObject.layer)) != 0;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (!Accept(c, layerMask)) continue;
                float t = RayShape(ray.origin, ray.direction, c.Shape());
                if (t >= 0f && t <= best)
                {
                    best = t; found = true;
                    hitInfo = new RaycastHit { col = c, point = ray.GetPoint(t) };
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var probe = new WShape { c = position, r = radius, bound = radius };
            var result = new List<Collider>();
            foreach (Collider c in LiveColliders())
                if (Accept(c, layerMask) && Overlap(probe, c.Shape())) result.Add(c);
            return result.ToArray();
        }

        // Does one of the body's solid colliders overlap a solid collider without a Rigidbody that it didn't overlap
        // before the last move (back = old position - new)? Bounds first, as in Simulate.
        internal static bool Blocked(Rigidbody body, Vector3 back)
        {
            foreach (Collider own in Collider.all)
            {
                if (own.isTrigger || !own.Live || own.attachedRigidbody != body) continue;
                WShape s = own.Shape();
                foreach (Collider c in Collider.all)
                {
                    if (c.isTrigger || !c.Live) continue;
                    WShape w = c.Shape();
                    float rr = s.bound + w.bound;
                    if ((s.c - w.c).sqrMagnitude > rr * rr || c.attachedRigidbody != null || !Overlap(s, w)) continue;
                    WShape before = s;
                    before.c += back;
                    if (!Overlap(before, w)) return true;
                }
            }
            return false;
        }

        // Called by the player loop after every FixedUpdate pass: moves rigidbodies, then sends trigger messages.
        internal static void Simulate()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                Rigidbody rb = (Rigidbody)o;
                if (!rb.isKinematic && rb.velocity != Vector3.zero) rb.transform.position += rb.velocity * dt;
            }

            List<Collider> cols = LiveColliders();
            int n = cols.Count;
            var shapes = new WShape[n];
            var bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++) { shapes[i] = cols[i].Shape(); bodies[i] = cols[i].attachedRigidbody; }

            var now = new HashSet<Pair>();
            var entered = new List<Pair>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (bodies[i] == null && bodies[j] == null) continue;
                    if (bodies[i] != null && ReferenceEquals(bodies[i], bodies[j])) continue;
                    float rr = shapes[i].bound + shapes[j].bound;
                    if ((shapes[i].c - shapes[j].c).sqrMagnitude > rr * rr) continue;
                    if (!Overlap(shapes[i], shapes[j])) continue;
                    Pair p = Key(a, b);
                    now.Add(p);
                    if (!touching.Contains(p)) entered.Add(p);
                }

            var exited = new List<Pair>();
            foreach (Pair p in touching)
                if (!now.Contains(p) && p.a.Live && p.b.Live) exited.Add(p);
            touching = now;

            foreach (Pair p in entered) Send(p, "OnTriggerEnter");
            foreach (Pair p in exited) Send(p, "OnTriggerExit");
        }

        static Pair Key(Collider a, Collider b)
            => a.id < b.id ? new Pair { a = a, b = b } : new Pair { a = b, b = a };

        static void Send(Pair p, string message)
        {
            if (!p.a.Live || !p.b.Live) { touching.Remove(p); return; }
            SendTo(p.a, p.b, message);
            if (!p.a.Live || !p.b.Live) { touching.Remove(p); return; }
            SendTo(p.b, p.a, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            self.gameObject.SendMessage(message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && self.Live)
                rb.gameObject.SendMessage(message, other);
        }

        // ---- geometry ----

        static Vector3 ClosestOnSegment(Vector3 p, Vector3 c, Vector3 a)
        {
            float aa = Vector3.Dot(a, a);
            if (aa < 1e-12f) return c;
            float t = Math.Max(-1f, Math.Min(1f, Vector3.Dot(p - c, a) / aa));
            return c + a * t;
        }

        static float BoxDistance(Vector3 p, WShape b)
        {
            Vector3 l = Quaternion.Inverse(b.rot) * (p - b.c);
            float dx = Math.Max(Math.Abs(l.x) - b.half.x, 0f), dy = Math.Max(Math.Abs(l.y) - b.half.y, 0f), dz = Math.Max(Math.Abs(l.z) - b.half.z, 0f);
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        // Smallest distance from the segment s (centre c, half vector a) to f; f is convex along a line, so a ternary search finds it.
        static float SegmentMin(WShape s, Func<Vector3, float> f)
        {
            if (s.a.sqrMagnitude < 1e-12f) return f(s.c);
            float lo = -1f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (f(s.c + s.a * m1) < f(s.c + s.a * m2)) hi = m2; else lo = m1;
            }
            return f(s.c + s.a * ((lo + hi) * 0.5f));
        }

        internal static bool Overlap(WShape x, WShape y)
        {
            if (x.box && y.box) return BoxBox(x, y);
            if (x.box) { WShape t = x; x = y; y = t; }
            if (y.box) return SegmentMin(x, p => BoxDistance(p, y)) <= x.r;
            return SegmentMin(x, p => (p - ClosestOnSegment(p, y.c, y.a)).magnitude) <= x.r + y.r;
        }

        static bool BoxBox(WShape x, WShape y)
        {
            var ax = new[] { x.rot * Vector3.right, x.rot * Vector3.up, x.rot * Vector3.forward };
            var ay = new[] { y.rot * Vector3.right, y.rot * Vector3.up, y.rot * Vector3.forward };
            var axes = new List<Vector3>(ax);
            axes.AddRange(ay);
            foreach (Vector3 u in ax)
                foreach (Vector3 v in ay)
                {
                    Vector3 w = Vector3.Cross(u, v);
                    if (w.sqrMagnitude > 1e-8f) axes.Add(w);
                }
            Vector3 d = y.c - x.c;
            foreach (Vector3 l in axes)
            {
                float rx = Math.Abs(x.half.x * Vector3.Dot(ax[0], l)) + Math.Abs(x.half.y * Vector3.Dot(ax[1], l)) + Math.Abs(x.half.z * Vector3.Dot(ax[2], l));
                float ry = Math.Abs(y.half.x * Vector3.Dot(ay[0], l)) + Math.Abs(y.half.y * Vector3.Dot(ay[1], l)) + Math.Abs(y.half.z * Vector3.Dot(ay[2], l));
                if (Math.Abs(Vector3.Dot(d, l)) > rx + ry) return false;
            }
            return true;
        }

        // Distance along the ray to the shape's surface, or -1 (also when the ray starts inside, as in Unity).
        static float RayShape(Vector3 o, Vector3 d, WShape s)
        {
            if (s.box) return RayBox(o, d, s);
            if ((o - ClosestOnSegment(o, s.c, s.a)).magnitude <= s.r) return -1f;
            float best = float.PositiveInfinity;
            Consider(ref best, RaySphere(o, d, s.c - s.a, s.r));
            Consider(ref best, RaySphere(o, d, s.c + s.a, s.r));
            float len = 2f * s.a.magnitude;
            if (len > 1e-6f)
            {
                Vector3 n = s.a / (len * 0.5f), p0 = s.c - s.a, m = o - p0;
                Vector3 dp = d - n * Vector3.Dot(d, n), mp = m - n * Vector3.Dot(m, n);
                float qa = Vector3.Dot(dp, dp), qb = Vector3.Dot(mp, dp), qc = Vector3.Dot(mp, mp) - s.r * s.r;
                float disc = qb * qb - qa * qc;
                if (qa > 1e-12f && disc >= 0f)
                {
                    float t = (-qb - (float)Math.Sqrt(disc)) / qa;
                    float h = Vector3.Dot(m + d * t, n);
                    if (t >= 0f && h >= 0f && h <= len) Consider(ref best, t);
                }
            }
            return float.IsPositiveInfinity(best) ? -1f : best;
        }

        static void Consider(ref float best, float t) { if (t >= 0f && t < best) best = t; }

        static float RaySphere(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 m = o - c;
            float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - r * r;
            float disc = b * b - cc;
            if (disc < 0f) return -1f;
            return -b - (float)Math.Sqrt(disc);
        }

        static float RayBox(Vector3 o, Vector3 d, WShape s)
        {
            Quaternion inv = Quaternion.Inverse(s.rot);
            Vector3 lo = inv * (o - s.c), ld = inv * d;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float p = Collider.Comp(lo, i), v = Collider.Comp(ld, i), h = Collider.Comp(s.half, i);
                if (Math.Abs(v) < 1e-9f) { if (Math.Abs(p) > h) return -1f; continue; }
                float t1 = (-h - p) / v, t2 = (h - p) / v;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
            }
            if (tmin > tmax || tmin < 0f) return -1f;
            return tmin;
        }
    }
}
