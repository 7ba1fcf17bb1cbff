// A stand-in for the Unity engine, which is not here: plain physics. A Rigidbody's velocity changes with its forces
// (mass, drag) and moves its object each frame; no gravity, no collision response. Sphere colliders on active objects,
// one of the pair with a Rigidbody, get OnTrigger or OnCollision Enter, Stay and Exit messages as they overlap and part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f, drag;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Force ? Time.deltaTime : 1f);
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        internal static void Step(float deltaTime)
        {
            List<Component> parts = Engine.Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
            // Velocity never gains gravity here, whereas a Unity Rigidbody falls by default.
            foreach (Rigidbody body in parts.OfType<Rigidbody>())
            {
                body.velocity *= Math.Max(0f, 1f - body.drag * deltaTime);
                body.transform.position += body.velocity * deltaTime;
            }
            // A body counts only for colliders on its own GameObject, while Unity also attaches
            // colliders on child objects to a parent's Rigidbody.
            HashSet<GameObject> bodies = parts.OfType<Rigidbody>().Select(r => r.gameObject).ToHashSet();
            List<SphereCollider> colliders = parts.OfType<SphereCollider>().Where(c => c.enabled).OrderBy(c => c.id).ToList();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (bodies.Contains(a.gameObject) || bodies.Contains(b.gameObject))
                        && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var pair in now)
                Touch(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Touch(pair, "Exit");
            touching = now;
        }

        static void Touch((SphereCollider a, SphereCollider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Send(pair.a, pair.b, phase, trigger);
            Send(pair.b, pair.a, phase, trigger);
        }

        static void Send(Collider self, Collider other, string phase, bool trigger)
        {
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision(other.gameObject));
        }
    }
}
