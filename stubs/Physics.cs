// Stand-in for the Unity engine's physics (UnityEngine) and navigation (UnityEngine.AI), plainly:
// every collider is a sphere, rigidbodies move by their velocity, a moving sphere is tested along
// its path since the last frame, and a navigation agent walks straight to its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    /// <summary>
    /// No gravity acts here, unlike Unity, where a Rigidbody falls by default.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool freezeRotation;

        /// <summary>An impulse: the velocity changes by force / mass.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3? lastPosition;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<SphereCollider> Colliders() =>
            GameObject.InScene().SelectMany(g => g.components.OfType<SphereCollider>()).ToList();

        internal static void Reset() => touching.Clear();

        /// <summary>The nearest non-trigger sphere along the ray that does not hold its origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            direction = direction.normalized;
            // Triggers are never hit here, unlike Unity, whose default query setting lets rays hit
            // triggers.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                var m = origin - c.transform.position;
                float b = Vector3.Dot(m, direction), sq = Vector3.Dot(m, m) - c.radius * c.radius;
                if (sq <= 0 || b * b - sq < 0) continue;
                float t = -b - Mathf.Sqrt(b * b - sq);
                if (t < 0 || t > maxDistance || (hit.collider != null && t >= hit.distance)) continue;
                hit = new RaycastHit { collider = c, distance = t };
            }
            return hit.collider != null;
        }

        /// <summary>
        /// Moves rigidbodies by their velocity, then sends OnCollisionEnter, or OnTriggerEnter when
        /// one side is a trigger, to both sides of each pair that starts touching, where at least
        /// one side has a Rigidbody.
        /// </summary>
        internal static void Simulate(float dt)
        {
            var colliders = Colliders();
            var from = colliders.ToDictionary(c => c, c => c.lastPosition ?? c.transform.position);
            foreach (var body in GameObject.InScene().SelectMany(g => g.components.OfType<Rigidbody>()))
                body.transform.position += body.velocity * dt;
            var now = new HashSet<(Collider, Collider)>();
            var events = new List<(SphereCollider a, SphereCollider b, ContactPoint contact)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (a.transform.root == b.transform.root || (Body(a) == null && Body(b) == null)) continue;
                    Vector3 d0 = from[a] - from[b], move = a.transform.position - b.transform.position - d0;
                    float t = Vector3.Dot(move, move) > 0 ? Mathf.Clamp01(-Vector3.Dot(d0, move) / Vector3.Dot(move, move)) : 0;
                    var gap = d0 + move * t;
                    if (gap.magnitude > a.radius + b.radius) continue;
                    now.Add((a, b));
                    var normal = gap.normalized;
                    var bAt = from[b] + (b.transform.position - from[b]) * t;
                    if (!touching.Contains((a, b)))
                        events.Add((a, b, new ContactPoint { point = bAt + normal * b.radius, normal = normal }));
                }
            touching = now;
            foreach (var c in colliders) c.lastPosition = c.transform.position;
            // Only enter events are sent here; unlike Unity, there is no Stay or Exit message.
            foreach (var (a, b, contact) in events)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendAll(a, "OnTriggerEnter", b);
                    SendAll(b, "OnTriggerEnter", a);
                    continue;
                }
                SendAll(a, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { contact } });
                SendAll(b, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { contact } });
            }
        }

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
            return null;
        }

        static void SendAll(Collider target, string message, object argument)
        {
            if (!target) return;
            foreach (var b in target.gameObject.components.OfType<Behaviour>().ToList())
                if (b.isActiveAndEnabled) PlayerLoop.Send(b, message, argument);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8;
        public bool isStopped;
        Vector3? destination;

        public float remainingDistance => destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0;

        /// <summary>
        /// This always returns true and seeks no path, while Unity returns false when the request
        /// fails.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>
        /// The agent moves straight at full speed, with no acceleration, turning or obstacle
        /// avoidance, unlike Unity's agent.
        /// </summary>
        void Update()
        {
            if (isStopped || !destination.HasValue) return;
            float step = Mathf.Min(speed * Time.deltaTime, remainingDistance);
            transform.position += (destination.Value - transform.position).normalized * step;
        }
    }
}
