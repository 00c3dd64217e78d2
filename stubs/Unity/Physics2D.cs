// Stand-in for Unity's 2D physics (UnityEngine): bodies fall and move by their velocity; colliders are boxes in
// world space that report the start of an overlap, and a trigger's overlap its end too (also when a collider is
// disabled or destroyed). The only contact response: a dynamic body meeting a solid collider without a body (a
// ground) is moved back out along y and stops there.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public partial class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
    }

    public partial class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual (Vector2 min, Vector2 max) Box() => (transform.position, transform.position);
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }
        /// <summary>
        /// The box ignores the transform's rotation and stays axis-aligned, unlike Unity, which
        /// rotates a BoxCollider2D with its transform.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Box()
        {
            Vector3 scale = transform.lossyScale;
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            Vector2 half = new Vector2(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y)) / 2;
            return (center - half, center + half);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            List<Component> live = Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components).ToList();
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>())
            {
                if (!body.isKinematic) body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            List<Collider2D> colliders = live.OfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == rb || !a.isActiveAndEnabled || !b.isActiveAndEnabled || !Overlap(a, b)) continue;
                    if (!a.isTrigger && !b.isTrigger && (ra == null || rb == null)) Rest(ra ?? rb, ra == null ? b : a, ra == null ? a : b);
                    now.Add((a, b));
                    // A continuing overlap gets no message here, unlike Unity, which sends
                    // OnTriggerStay2D or OnCollisionStay2D for it on each physics step.
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Notify(a, "OnTriggerEnter2D", b);
                        Notify(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Notify(a, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a });
                        Notify(b, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b });
                    }
                }
            touching.Except(now).ToList().ForEach(End);
            touching.UnionWith(now);
        }

        private static void Rest(Rigidbody2D body, Collider2D solid, Collider2D ground)
        {
            if (body.isKinematic) return;
            var (smin, smax) = solid.Box();
            var (gmin, gmax) = ground.Box();
            body.transform.position += new Vector3(0, smin.y + smax.y > gmin.y + gmax.y ? gmax.y - smin.y : gmin.y - smax.y, 0);
            body.velocity = new Vector2(body.velocity.x, 0);
        }

        /// <summary>Ends the overlaps of go's colliders, as destroying go does.</summary>
        internal static void Leave(GameObject go) => touching.Where(p => p.Item1.gameObject == go || p.Item2.gameObject == go).ToList().ForEach(End);

        private static void End((Collider2D a, Collider2D b) pair)
        {
            touching.Remove(pair);
            // Two solid colliders that part get no message in this stub, unlike Unity, which sends
            // OnCollisionExit2D.
            if (!pair.a.isTrigger && !pair.b.isTrigger) return;
            Notify(pair.a, "OnTriggerExit2D", pair.b);
            Notify(pair.b, "OnTriggerExit2D", pair.a);
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
        }

        private static void Notify(Collider2D self, string message, object arg)
        {
            if (!self) return;
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            // Only active and enabled behaviours get the message here, unlike Unity, which also
            // sends collision and trigger messages to disabled MonoBehaviours.
            foreach (MonoBehaviour b in targets.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled) Engine.Send(b, message, arg);
        }
    }
}
