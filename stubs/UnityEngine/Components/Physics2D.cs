// Stand-in for UnityEngine's 2D physics: Rigidbody2D, Collider2D (Box, Circle), Collision2D,
// ForceMode2D, Physics2D, RaycastHit2D, Ray2D and LayerMask. Just enough for the game: the engine
// calls Physics2D.Simulate every fixed step; it moves the bodies, treats every collider as an
// axis-aligned box, pushes dynamic bodies out of what they hit and sends OnCollisionEnter2D /
// OnTriggerEnter2D for pairs that newly touch. Rotation is ignored.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;

        /// Impulse changes velocity by force/mass at once; Force by force/mass over one fixed step.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            float k = (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime) / mass;
            velocity = new Vector2(velocity.x + force.x * k, velocity.y + force.y * k);
        }

        internal bool Dynamic { get { return !isKinematic; } }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// The box's unscaled size.
        internal abstract Vector2 LocalSize { get; }

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        public Bounds bounds
        {
            get
            {
                Vector3 p = transform.position, s = transform.lossyScale;
                Vector2 size = ScaledSize(s);
                return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(size.x, size.y, 0f));
            }
        }

        internal virtual Vector2 ScaledSize(Vector3 s)
        {
            return new Vector2(System.Math.Abs(LocalSize.x * s.x), System.Math.Abs(LocalSize.y * s.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        internal override Vector2 LocalSize { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 LocalSize { get { return new Vector2(2f * radius, 2f * radius); } }

        /// A circle's box is the square around it, scaled by the larger of x and y.
        internal override Vector2 ScaledSize(Vector3 s)
        {
            float d = 2f * radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Abs(s.y));
            return new Vector2(d, d);
        }
    }

    public class Collision2D
    {
        internal Collision2D(Rigidbody2D rigidbody) { this.rigidbody = rigidbody; }

        /// The other body of the contact (null when it is a static collider).
        public Rigidbody2D rigidbody { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct Ray2D
    {
        public Ray2D(Vector2 origin, Vector2 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector2 origin { get; set; }
        public Vector2 direction { get; set; }
    }

    public struct LayerMask
    {
        /// The project's fixed layer table: Unity's built-in layers, then the game's from 8.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Floor" };

        public static int NameToLayer(string layerName)
        {
            return layerName == null ? -1 : System.Array.IndexOf(names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f;
        const int defaultRaycastLayers = ~(1 << 2);

        /// Pairs (both orders) that touched after the last step; only live colliders stay in it.
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// One fixed step: integrate the bodies (kinematic ones keep their velocity, dynamic ones fall
        /// with gravity * gravityScale), then find the touching collider pairs, separate solid ones
        /// and send the enter messages for pairs that were not touching before.
        public static void Simulate(float step)
        {
            foreach (Rigidbody2D body in Engine.AllComponents<Rigidbody2D>())
            {
                if (body.Dynamic) body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity * body.gravityScale * step);
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * step, p.y + body.velocity.y * step, p.z);
            }

            List<Collider2D> colliders = Engine.AllComponents<Collider2D>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<System.Action>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ReferenceEquals(ra, rb)) continue;   // two static colliders, or parts of one body
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynA = ra != null && ra.Dynamic, dynB = rb != null && rb.Dynamic;
                    if (!trigger && !dynA && !dynB) continue;
                    if (!Touch(a.bounds, b.bounds)) continue;
                    if (!trigger) Separate(a, b, ra, rb, dynA, dynB);
                    touching.Add((a, b));
                    touching.Add((b, a));
                    if (contacts.Contains((a, b))) continue;
                    if (trigger)
                    {
                        messages.Add(() => { Send(a, "OnTriggerEnter2D", b); Send(b, "OnTriggerEnter2D", a); });
                    }
                    else
                    {
                        messages.Add(() => { Send(a, "OnCollisionEnter2D", new Collision2D(rb)); Send(b, "OnCollisionEnter2D", new Collision2D(ra)); });
                    }
                }
            }
            contacts = touching;
            foreach (System.Action send in messages) send();
        }

        static bool Touch(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        /// Pushes the dynamic body (or both, by inverse mass) out along the axis of least penetration
        /// and stops the motion into each other: a lone dynamic body takes the other's speed along
        /// that axis, two dynamic bodies share their momentum.
        static void Separate(Collider2D a, Collider2D b, Rigidbody2D ra, Rigidbody2D rb, bool dynA, bool dynB)
        {
            Bounds A = a.bounds, B = b.bounds;
            float px = System.Math.Min(A.max.x - B.min.x, B.max.x - A.min.x);
            float py = System.Math.Min(A.max.y - B.min.y, B.max.y - A.min.y);
            if (px <= 0f || py <= 0f) return;
            bool alongX = px < py;
            float away = (alongX ? A.center.x < B.center.x : A.center.y < B.center.y) ? -1f : 1f;   // a's way out
            float depth = alongX ? px : py;
            float shareA = dynA ? (dynB ? rb.mass / (ra.mass + rb.mass) : 1f) : 0f;
            if (dynA) Shift(ra, away * depth * shareA, alongX);
            if (dynB) Shift(rb, -away * depth * (1f - shareA), alongX);

            float va = Along(ra, alongX), vb = Along(rb, alongX);
            if ((va - vb) * away >= 0f) return;   // already moving apart
            float v = dynA && dynB ? (ra.mass * va + rb.mass * vb) / (ra.mass + rb.mass) : dynA ? vb : va;
            if (dynA) SetAlong(ra, v, alongX);
            if (dynB) SetAlong(rb, v, alongX);
        }

        static void Shift(Rigidbody2D body, float d, bool alongX)
        {
            Vector3 p = body.transform.position;
            body.transform.position = alongX ? new Vector3(p.x + d, p.y, p.z) : new Vector3(p.x, p.y + d, p.z);
        }

        static float Along(Rigidbody2D body, bool alongX)
        {
            if (body == null) return 0f;
            return alongX ? body.velocity.x : body.velocity.y;
        }

        static void SetAlong(Rigidbody2D body, float v, bool alongX)
        {
            body.velocity = alongX ? new Vector2(v, body.velocity.y) : new Vector2(body.velocity.x, v);
        }

        /// The message goes to the collider's GameObject and, when it is another one, to its body's.
        static void Send(Collider2D c, string message, object value)
        {
            c.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D body = c.attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject)
            {
                body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = defaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : new RaycastHit2D();
        }

        /// Every enabled collider on the mask that the segment crosses (or that holds the origin),
        /// nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = defaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Engine.AllComponents<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float enter = 0f, exit = distance;
                if (Slab(origin.x, d.x, b.min.x, b.max.x, ref enter, ref exit) && Slab(origin.y, d.y, b.min.y, b.max.y, ref enter, ref exit))
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = enter });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// Narrows [enter, exit] to where the ray is between min and max on one axis.
        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = System.Math.Max(enter, System.Math.Min(t1, t2));
            exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
