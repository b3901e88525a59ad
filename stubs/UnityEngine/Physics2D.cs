// Stand-in for Unity's 2D physics (UnityEngine.Rigidbody2D, Collider2D, BoxCollider2D, EdgeCollider2D, Collision2D,
// RaycastHit2D, Physics2D): axis-aligned boxes, no rotation. Each step moves dynamic bodies (gravity, velocity),
// stops them on solid boxes that have no dynamic body, then sends OnTriggerEnter2D / OnCollisionEnter2D once per new contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;

        // Mass 1; the force acts for one fixed step.
        public void AddForce(Vector2 force) => velocity += force * Engine.FixedDelta;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        // Own shape before offset and scale.
        internal virtual void LocalBox(out Vector2 min, out Vector2 max) { min = max = Vector2.zero; }

        public Bounds bounds
        {
            get
            {
                LocalBox(out Vector2 mn, out Vector2 mx);
                Vector3 s = transform.lossyScale;
                float x1 = (mn.x + offset.x) * s.x, x2 = (mx.x + offset.x) * s.x;
                float y1 = (mn.y + offset.y) * s.y, y2 = (mx.y + offset.y) * s.y;
                Vector3 p = transform.position;
                return new Bounds(new Vector3(p.x + (x1 + x2) / 2, p.y + (y1 + y2) / 2, p.z), new Vector3(Math.Abs(x2 - x1), Math.Abs(y2 - y1), 0));
            }
        }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            min = size * -0.5f;
            max = size * 0.5f;
        }
    }

    // A line through its points; takes part as the box around them.
    public class EdgeCollider2D : Collider2D
    {
        Vector2[] pts = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        public Vector2[] points
        {
            get => (Vector2[])pts.Clone();
            set => pts = (Vector2[])value.Clone();
        }

        internal override void LocalBox(out Vector2 min, out Vector2 max)
        {
            min = max = pts.Length > 0 ? pts[0] : Vector2.zero;
            foreach (Vector2 p in pts)
            {
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
        }
    }

    /// <summary>
    /// This stub gives only the other collider. Unity's Collision2D also carries contact points,
    /// relative velocity, the own collider and the rigidbodies.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;

        internal Collision2D(Collider2D other) { collider = other; }
    }

    /// <summary>
    /// In Unity a RaycastHit2D converts to bool, true when something was hit. This struct has no
    /// such conversion, so callers must test collider against null.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;
        const float Eps = 0.001f;
        const float Friction = 0.4f; // Unity's default material

        static HashSet<(Collider2D, Collider2D, bool)> contacts = new HashSet<(Collider2D, Collider2D, bool)>();

        struct Box
        {
            public float minX, minY, maxX, maxY;

            public Box(Collider2D c)
            {
                Bounds b = c.bounds;
                minX = b.min.x; minY = b.min.y; maxX = b.max.x; maxY = b.max.y;
            }
        }

        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        static bool Dynamic(Rigidbody2D rb) => rb != null && !rb.isKinematic;

        /// <summary>
        /// The angle is ignored and the box stays axis-aligned, where Unity turns the cast box by
        /// it. The result fills only the collider, with no point, normal, distance or fraction as
        /// Unity gives.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            Vector2 d = direction.normalized;
            Vector2 h = size * 0.5f;
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Box b = new Box(c);
                float enter = 0, exit = distance;
                if (!Slab(origin.x, d.x, b.minX - h.x, b.maxX + h.x, ref enter, ref exit)) continue;
                if (!Slab(origin.y, d.y, b.minY - h.y, b.maxY + h.y, ref enter, ref exit)) continue;
                if (enter >= bestT) continue;
                bestT = enter;
                best.collider = c;
            }
            return best;
        }

        // Narrows [enter, exit] to the part of the ray o + d*t inside [lo, hi] on one axis.
        static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
        {
            if (d == 0) return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        public static void Simulate(float dt)
        {
            if (dt <= 0) return;
            List<Collider2D> all = LiveColliders();
            var body = new Dictionary<Collider2D, Rigidbody2D>();
            foreach (Collider2D c in all) body[c] = c.attachedRigidbody;

            var blockers = new List<Box>();
            // Dynamic bodies never become blockers, so two dynamic bodies pass through each other,
            // whereas Unity makes them collide.
            foreach (Collider2D c in all)
                if (!c.isTrigger && !Dynamic(body[c])) blockers.Add(new Box(c));

            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (rb == null || rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                var own = new List<Box>();
                foreach (Collider2D c in all)
                    if (!c.isTrigger && ReferenceEquals(body[c], rb)) own.Add(new Box(c));
                Move(rb, dt, own, blockers);
            }

            DetectContacts(all, body);
        }

        static void Move(Rigidbody2D rb, float dt, List<Box> own, List<Box> blockers)
        {
            rb.velocity.y += Gravity * rb.gravityScale * dt;
            float dx = rb.velocity.x * dt, dy = rb.velocity.y * dt;
            bool up = dy > 0, ground = false;

            foreach (Box a in own)
                foreach (Box b in blockers)
                {
                    if (!(a.minY < b.maxY - Eps && b.minY < a.maxY - Eps)) continue;
                    if (dx > 0 && a.maxX <= b.minX + Eps && a.maxX + dx > b.minX) { dx = Math.Max(0, b.minX - a.maxX); rb.velocity.x = 0; }
                    else if (dx < 0 && a.minX >= b.maxX - Eps && a.minX + dx < b.maxX) { dx = Math.Min(0, b.maxX - a.minX); rb.velocity.x = 0; }
                }

            foreach (Box a in own)
                foreach (Box b in blockers)
                {
                    if (!(a.minX + dx < b.maxX - Eps && b.minX < a.maxX + dx - Eps)) continue;
                    if (!up && a.minY >= b.maxY - Eps && a.minY + dy < b.maxY + Eps) { dy = b.maxY - a.minY; rb.velocity.y = 0; ground = true; }
                    else if (up && a.maxY <= b.minY + Eps && a.maxY + dy > b.minY - Eps) { dy = b.minY - a.maxY; rb.velocity.y = 0; }
                }

            if (dx != 0 || dy != 0) rb.transform.position += new Vector3(dx, dy, 0);
            // a body resting on the ground slows down
            if (ground) rb.velocity.x -= Math.Sign(rb.velocity.x) * Math.Min(Math.Abs(rb.velocity.x), Friction * -Gravity * rb.gravityScale * dt);
        }

        static void DetectContacts(List<Collider2D> all, Dictionary<Collider2D, Rigidbody2D> body)
        {
            var boxes = new List<Box>();
            foreach (Collider2D c in all) boxes.Add(new Box(c));
            var now = new HashSet<(Collider2D, Collider2D, bool)>();
            var fresh = new List<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = body[a], rb = body[b];
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
                    if (!a.isTrigger && !b.isTrigger && !Dynamic(ra) && !Dynamic(rb)) continue;
                    Box p = boxes[i], q = boxes[j];
                    if (p.minX > q.maxX + Eps || q.minX > p.maxX + Eps || p.minY > q.maxY + Eps || q.minY > p.maxY + Eps) continue;
                    // a collider that turns into a trigger while touching makes a new contact, as in Unity
                    var key = a.GetInstanceID() < b.GetInstanceID() ? (a, b, a.isTrigger || b.isTrigger) : (b, a, a.isTrigger || b.isTrigger);
                    now.Add(key);
                    if (!contacts.Contains(key)) fresh.Add(key);
                }
            contacts = now;

            foreach ((Collider2D a, Collider2D b, bool trigger) in fresh)
            {
                Send(a, b, trigger);
                Send(b, a, trigger);
            }
        }

        /// <summary>
        /// Only the Enter messages are ever sent. Unity also sends OnTriggerStay2D,
        /// OnTriggerExit2D, OnCollisionStay2D and OnCollisionExit2D, and none of these arrives
        /// here.
        /// </summary>
        static void Send(Collider2D self, Collider2D other, bool trigger)
        {
            if (self == null || other == null) return;
            if (trigger) self.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
            else self.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other), SendMessageOptions.DontRequireReceiver);
        }
    }
}
