// Stand-in for Unity's physics: each Rigidbody moves by its velocity, and trigger BoxColliders get
// OnTriggerEnter, OnTriggerStay and OnTriggerExit as a Rigidbody's position enters, stays in or
// leaves their box. Raycasts hit BoxCollider boxes. No collisions or forces are simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Where a world ray enters the box, in ray lengths; NaN when it misses or starts inside.
        /// </summary>
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            var s = transform.lossyScale;
            var inverse = Quaternion.Inverse(transform.rotation);
            Vector3 o = inverse * (origin - transform.position), d = inverse * direction;
            o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z) - center;
            d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = size[i] / 2;
                if (MathF.Abs(d[i]) < 1e-8f)
                {
                    if (MathF.Abs(o[i]) > half) return float.NaN;
                    continue;
                }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : float.NaN;
        }

        internal bool Contains(Vector3 point)
        {
            var p = transform.InverseTransformPoint(point) - center;
            return MathF.Abs(p.x) <= size.x / 2 && MathF.Abs(p.y) <= size.y / 2 && MathF.Abs(p.z) <= size.z / 2;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag = 0.05f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        static List<(Rigidbody body, BoxCollider trigger)> inside = new List<(Rigidbody, BoxCollider)>();

        static IEnumerable<BoxCollider> Boxes() => Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled);

        internal static void Simulate(float deltaTime)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody>();
            foreach (var body in bodies) body.transform.position += body.velocity * deltaTime;
            var triggers = Boxes().Where(c => c.isTrigger).ToArray();
            inside.RemoveAll(p => !p.body || !triggers.Contains(p.trigger));
            foreach (var body in bodies)
                foreach (var trigger in triggers.Where(t => t.GetComponentInParent<Rigidbody>() != body))
                {
                    var other = body.GetComponent<Collider>();
                    if (other == null || !body || !trigger) continue;
                    bool was = inside.Contains((body, trigger)), now = trigger.Contains(body.transform.position);
                    if (now && !was) inside.Add((body, trigger));
                    if (!now && was) inside.Remove((body, trigger));
                    string message = now ? (was ? "OnTriggerStay" : "OnTriggerEnter") : was ? "OnTriggerExit" : null;
                    // Only scripts on the trigger's own GameObject hear these messages; Unity
                    // sends them to scripts on the other collider's GameObject and its Rigidbody
                    // too.
                    if (message != null)
                        foreach (var script in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray())
                            EngineLoop.Send(script, message, other);
                }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var box in Boxes())
            {
                float t = box.Enter(origin, direction);
                if (t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance))
                    hitInfo = new RaycastHit { point = origin + direction * t, distance = t, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
