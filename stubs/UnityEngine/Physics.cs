// Stands in for the Unity engine: sphere colliders, triggers, raycasts and rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public enum ForceMode { Force, Acceleration }

    /// <summary>Mass 1 and no gravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        /// <summary>Radians a second, in the body's own axes.</summary>
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7f;

        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;

        /// <summary>
        /// The mode argument is ignored and the torque is added as a plain change per second, while
        /// Unity's Force mode divides by the body's inertia.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            Vector3 w = angularVelocity + torque * Time.deltaTime;
            angularVelocity = w.magnitude > maxAngularVelocity ? w * (maxAngularVelocity / w.magnitude) : w;
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest sphere collider that the ray enters within maxDistance; a sphere that
        /// holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            Vector3 d = N.Vector3.Normalize(direction);
            foreach (var sphere in Colliders())
            {
                Vector3 toCentre = sphere.transform.position - origin;
                float along = N.Vector3.Dot(toCentre, d), r2 = sphere.radius * sphere.radius;
                float miss2 = toCentre.sqrMagnitude - along * along;
                if (toCentre.sqrMagnitude <= r2 || along < 0f || miss2 > r2) continue;
                float t = along - MathF.Sqrt(r2 - miss2);
                if (t > nearest) continue;
                nearest = t;
                Vector3 point = origin + d * t;
                hitInfo = new RaycastHit { point = point, normal = (point - sphere.transform.position) / sphere.radius, collider = sphere };
            }
            return hitInfo.collider;
        }

        static SphereCollider[] Colliders() => Object.FindObjectsOfType<SphereCollider>().Where(c => c.enabled).ToArray();

        /// <summary>Moves rigidbodies, then sends OnTriggerEnter to both sides of each pair of colliders
        /// of different root objects that begin to overlap.</summary>
        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
                Vector3 w = body.angularVelocity;
                if (w.sqrMagnitude > 0f)
                    body.transform.rotation *= (Quaternion)N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(w), w.magnitude * Time.deltaTime);
            }
            var now = new HashSet<(Collider, Collider)>();
            var colliders = Colliders();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    float reach = a.radius + b.radius;
                    // Any overlapping pair from different roots gets OnTriggerEnter here, with no
                    // trigger flag or rigidbody needed, unlike Unity, which sends it only when a
                    // trigger collider and a rigidbody are involved.
                    if (a.transform.root == b.transform.root || (a.transform.position - b.transform.position).sqrMagnitude > reach * reach) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(s, "OnTriggerEnter", b);
                    foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Send(s, "OnTriggerEnter", a);
                }
            touching = now;
        }
    }
}
