// Stand-in for the Unity engine (UnityEngine.Physics2D): ray, circle-cast and overlap queries over circle and box colliders,
// and the fixed step (Simulate) that moves Rigidbody2D bodies and sends trigger and collision enter messages.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Answers every query and runs the fixed step by finding the live colliders afresh on each
    /// call and testing them only as circles or axis-aligned boxes, so there are no polygon, edge
    /// or capsule shapes as in Unity. Simulate first moves each active dynamic body, then tests
    /// each collider pair once. It pushes a body out only when exactly one side is dynamic, and it
    /// sends enter messages only, never the Stay or Exit messages Unity also sends. The set of
    /// touching pairs is the only state carried from one step to the next.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>Penetration left between a pushed-out body and what it rests on, so the contact lasts.</summary>
        internal const float CONTACT_SLOP = 0.005f;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // Collider pairs touching after the last step; a pair sends its enter message when it is not in here yet.
        private static HashSet<Pair> sTouching = new HashSet<Pair>();

        #region Queries
        /// <summary>
        /// The layer mask must be passed here, while Unity's Raycast, CircleCast and overlap
        /// methods default it to DefaultRaycastLayers and also accept depth limits.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, 0f, direction, distance, layerMask);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Cast(origin, radius, direction, distance, layerMask);
        }

        /// <summary>Of the colliders in the circle, the one with the lowest z, or null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> found = Overlaps(point, radius, layerMask);
            return found.Count > 0 ? found[0] : null;
        }

        /// <summary>Every collider in the circle, lowest z first.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Overlaps(point, radius, layerMask).ToArray();
        }

        private static List<Collider2D> Overlaps(Vector2 point, float radius, int layerMask)
        {
            Shape2D probe = new Shape2D();
            probe.circle = true;
            probe.center = point;
            probe.radius = radius;
            probe.half = new Vector2(radius, radius);

            List<Collider2D> found = new List<Collider2D>();
            List<float> zs = new List<float>();
            Vector2 normal;
            float depth;
            foreach (Collider2D col in LiveColliders())
            {
                if (!InMask(col, layerMask) || !Penetration(probe, col.WorldShape(), out normal, out depth)) continue;
                float z = col.transform.position.z;
                int at = zs.Count;
                while (at > 0 && zs[at - 1] > z) at--;
                found.Insert(at, col);
                zs.Insert(at, z);
            }
            return found;
        }

        /// <summary>Sweeps a circle (a point when radius is 0) and returns the nearest hit; a shape holding the start is hit at once.</summary>
        private static RaycastHit2D Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.sqrMagnitude > 0f ? direction.normalized : Vector2.zero;
            Collider2D best = null;
            Shape2D bestShape = new Shape2D();
            float bestT = float.MaxValue;
            foreach (Collider2D col in LiveColliders())
            {
                if (!InMask(col, layerMask)) continue;
                Shape2D s = col.WorldShape();
                float t;
                if (Sweep(origin, dir, distance, radius, s, out t) && t < bestT)
                {
                    best = col;
                    bestShape = s;
                    bestT = t;
                }
            }
            if (best == null) return new RaycastHit2D();

            Vector2 centroid = origin + dir * bestT;
            // The hit carries only the collider and the point; Unity's RaycastHit2D also gives the
            // normal, distance and fraction.
            return new RaycastHit2D(best, radius > 0f ? ClosestPoint(bestShape, centroid) : centroid);
        }
        #endregion

        #region Step
        /// <summary>Called by the frame loop once per fixed step, after FixedUpdate.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (rb.IsDynamic && rb.gameObject.activeInHierarchy) rb.Step(dt);
            }

            List<Collider2D> cols = LiveColliders();
            int n = cols.Count;
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            Shape2D[] shapes = new Shape2D[n];
            for (int i = 0; i < n; i++)
            {
                bodies[i] = cols[i].attachedRigidbody;
                shapes[i] = cols[i].WorldShape();
            }

            HashSet<Pair> touching = new HashSet<Pair>();
            List<Pair> entered = new List<Pair>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    // Unity reports only pairs with a body, and a body's own colliders never meet.
                    if ((ra == null && rb == null) || (object)ra == (object)rb) continue;
                    bool trigger = cols[i].isTrigger || cols[j].isTrigger;
                    bool dynA = ra != null && ra.IsDynamic;
                    bool dynB = rb != null && rb.IsDynamic;
                    // Solid contacts need a dynamic body; triggers fire for kinematic ones too.
                    if (!trigger && !dynA && !dynB) continue;

                    Vector2 normal;
                    float depth;
                    if (!Penetration(shapes[i], shapes[j], out normal, out depth)) continue;

                    // When both bodies are dynamic, neither is moved here, unlike Unity, which
                    // separates both. The step is also a single pass, so a body pushed here is not
                    // tested again against pairs already checked in this step.
                    if (!trigger)
                    {
                        if (dynA && !dynB)
                        {
                            ra.PushOut(normal, depth);
                            shapes[i] = cols[i].WorldShape();
                        }
                        else if (dynB && !dynA)
                        {
                            rb.PushOut(-normal, depth);
                            shapes[j] = cols[j].WorldShape();
                        }
                    }

                    Pair p = new Pair(cols[i], cols[j], trigger);
                    touching.Add(p);
                    if (!sTouching.Contains(p)) entered.Add(p);
                }
            }
            sTouching = touching;

            for (int i = 0; i < entered.Count; i++)
            {
                Pair p = entered[i];
                SendEnter(p.a, p.b, p.trigger);
                SendEnter(p.b, p.a, p.trigger);
            }
        }

        /// <summary>To the collider's object and, when the body sits on a parent, to the body's object too.</summary>
        private static void SendEnter(Collider2D self, Collider2D other, bool trigger)
        {
            if (self == null || !self.gameObject.activeInHierarchy) return;
            string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
            object arg = trigger ? (object)other : new Collision2D();
            GameObject go = self.gameObject;
            go.SendToBehaviours(message, arg);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && (object)rb.gameObject != (object)go && rb.gameObject.activeInHierarchy)
                rb.gameObject.SendToBehaviours(message, arg);
        }
        #endregion

        #region Helpers
        private static List<Collider2D> LiveColliders()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D col in Object.FindObjectsOfType<Collider2D>())
                if (col.IsLive) live.Add(col);
            return live;
        }

        private static bool InMask(Collider2D col, int layerMask)
        {
            return (layerMask & (1 << col.gameObject.layer)) != 0;
        }

        /// <summary>Whether a overlaps b; normal is the way to push a out of b, depth how far.</summary>
        private static bool Penetration(Shape2D a, Shape2D b, out Vector2 normal, out float depth)
        {
            if (a.circle && b.circle)
            {
                Vector2 d = a.center - b.center;
                float dist = d.magnitude;
                depth = a.radius + b.radius - dist;
                normal = dist > 1e-6f ? d / dist : new Vector2(0f, 1f);
                return depth > 0f;
            }
            if (!a.circle && !b.circle) return BoxBox(a.center, a.half, b.center, b.half, out normal, out depth);
            if (a.circle) return CircleBox(a, b, out normal, out depth);
            bool hit = CircleBox(b, a, out normal, out depth);
            normal = -normal;
            return hit;
        }

        private static bool BoxBox(Vector2 ca, Vector2 ha, Vector2 cb, Vector2 hb, out Vector2 normal, out float depth)
        {
            float dx = ca.x - cb.x, dy = ca.y - cb.y;
            float ox = ha.x + hb.x - System.Math.Abs(dx);
            float oy = ha.y + hb.y - System.Math.Abs(dy);
            if (ox < oy)
            {
                normal = new Vector2(dx < 0f ? -1f : 1f, 0f);
                depth = ox;
            }
            else
            {
                normal = new Vector2(0f, dy < 0f ? -1f : 1f);
                depth = oy;
            }
            return ox > 0f && oy > 0f;
        }

        private static bool CircleBox(Shape2D circle, Shape2D box, out Vector2 normal, out float depth)
        {
            Vector2 p = ClosestPoint(box, circle.center);
            Vector2 d = circle.center - p;
            float dist = d.magnitude;
            if (dist > 1e-6f)
            {
                normal = d / dist;
                depth = circle.radius - dist;
                return depth > 0f;
            }
            // The centre is inside the box: push out through the nearest side.
            return BoxBox(circle.center, circle.half, box.center, box.half, out normal, out depth);
        }

        private static Vector2 ClosestPoint(Shape2D s, Vector2 p)
        {
            if (s.circle)
            {
                Vector2 d = p - s.center;
                float dist = d.magnitude;
                return dist > s.radius ? s.center + d * (s.radius / dist) : p;
            }
            return new Vector2(Clamp(p.x, s.center.x - s.half.x, s.center.x + s.half.x),
                               Clamp(p.y, s.center.y - s.half.y, s.center.y + s.half.y));
        }

        private static float Clamp(float v, float min, float max)
        {
            return v < min ? min : (v > max ? max : v);
        }

        /// <summary>First t in [0, max] where a circle of radius r moving from o along the unit dir touches s.</summary>
        private static bool Sweep(Vector2 o, Vector2 dir, float max, float r, Shape2D s, out float t)
        {
            if (s.circle) return RayCircle(o, dir, max, s.center, s.radius + r, out t);

            // A box grown by r has rounded corners: two grown boxes and four corner circles.
            bool hit = RayBox(o, dir, max, s.center, s.half + new Vector2(r, 0f), out t);
            if (r <= 0f) return hit;
            float u;
            if (RayBox(o, dir, max, s.center, s.half + new Vector2(0f, r), out u) && (!hit || u < t)) { t = u; hit = true; }
            for (int i = 0; i < 4; i++)
            {
                Vector2 corner = s.center + new Vector2((i & 1) == 0 ? -s.half.x : s.half.x, (i & 2) == 0 ? -s.half.y : s.half.y);
                if (RayCircle(o, dir, max, corner, r, out u) && (!hit || u < t)) { t = u; hit = true; }
            }
            return hit;
        }

        private static bool RayCircle(Vector2 o, Vector2 dir, float max, Vector2 c, float radius, out float t)
        {
            t = 0f;
            Vector2 m = o - c;
            float cc = m.sqrMagnitude - radius * radius;
            if (cc <= 0f) return true;
            float b = Vector2.Dot(m, dir);
            if (b >= 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = -b - (float)System.Math.Sqrt(disc);
            return t <= max;
        }

        private static bool RayBox(Vector2 o, Vector2 dir, float max, Vector2 c, Vector2 h, out float t)
        {
            float tMin = 0f, tMax = max;
            t = 0f;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x - c.x : o.y - c.y;
                float da = axis == 0 ? dir.x : dir.y;
                float ha = axis == 0 ? h.x : h.y;
                if (System.Math.Abs(da) < 1e-8f)
                {
                    if (System.Math.Abs(oa) > ha) return false;
                    continue;
                }
                float t1 = (-ha - oa) / da, t2 = (ha - oa) / da;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tMin) tMin = t1;
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            t = tMin;
            return true;
        }

        /// <summary>An unordered pair of colliders, compared by reference.</summary>
        private struct Pair : System.IEquatable<Pair>
        {
            public readonly Collider2D a, b;
            public readonly bool trigger;

            public Pair(Collider2D a, Collider2D b, bool trigger) { this.a = a; this.b = b; this.trigger = trigger; }

            public bool Equals(Pair o)
            {
                return ((object)a == (object)o.a && (object)b == (object)o.b) || ((object)a == (object)o.b && (object)b == (object)o.a);
            }

            public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }

            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }
        #endregion
    }
}
