// Stand-in for the game engine's physics (UnityEngine), plain: rigidbodies move by their velocity,
// wheel colliders push, brake and steer the body above them, box colliders report trigger and
// collision enters, and rays hit box bounds. No real physics engine is rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float drag, mass = 1;
        public RigidbodyConstraints constraints;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;
        Vector3 force;

        public void AddForce(Vector3 f) => force += f;

        /// <summary>
        /// Unlike Unity, this step adds no gravity and never turns the body by angularVelocity.
        /// Velocity changes only by added force, wheel torque, braking, steering and drag, and the
        /// position then moves by that velocity.
        /// </summary>
        internal void Step(float dt)
        {
            velocity += force / mass * dt;
            force = Vector3.zero;
            var fwd = transform.forward;
            var wheels = gameObject.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>()
                .Where(w => w.enabled && w.gameObject.activeInHierarchy).ToList();
            if (wheels.Count > 0)
            {
                foreach (var w in wheels)
                {
                    velocity += fwd * (w.motorTorque / w.radius / mass * dt);
                    float along = Vector3.Dot(velocity, fwd), brake = w.brakeTorque / w.radius / mass * dt;
                    velocity -= fwd * (Math.Sign(along) * Math.Min(Math.Abs(along), brake));
                }
                var steered = wheels.FirstOrDefault(w => w.steerAngle != 0);
                if (steered != null)
                {
                    float y = velocity.y;
                    velocity = transform.rotation * Quaternion.Euler(0, steered.steerAngle, 0) * Vector3.forward * Vector3.Dot(velocity, fwd);
                    velocity.y = y;
                }
                foreach (var w in wheels)
                    w.rpm = Vector3.Dot(velocity, fwd) / (2 * (float)Math.PI * w.radius) * 60;
            }
            velocity *= Math.Max(0, 1 - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }

        internal virtual bool Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;

        /// <summary>
        /// Unlike Unity, where a box collider turns and scales with its transform, these bounds
        /// stay axis-aligned and use size unscaled. Only the center offset is rotated.
        /// </summary>
        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            var c = transform.position + transform.rotation * center;
            min = c - size / 2;
            max = c + size / 2;
            return true;
        }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, radius = 0.35f;
        public float rpm { get; internal set; }
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => touching.Clear();

        static List<Collider> Colliders() => EngineHost.objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled && c.Bounds(out _, out _)).ToList();

        internal static void Step(float dt)
        {
            foreach (var body in EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                body.Step(dt);
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in all.Where(c => c.attachedRigidbody != null))
                foreach (var b in all)
                {
                    if (a == b || a.attachedRigidbody == b.attachedRigidbody) continue;
                    var pair = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (now.Contains(pair) || !Overlap(a, b)) continue;
                    now.Add(pair);
                    // Only enter messages are sent. Unlike Unity, no stay or exit messages follow
                    // while a pair keeps touching or comes apart.
                    if (!touching.Contains(pair)) Enter(pair.Item1, pair.Item2);
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            a.Bounds(out var amin, out var amax);
            b.Bounds(out var bmin, out var bmax);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        // Each side's scripts hear of the other: a trigger enter if either is a trigger, else a
        // collision enter with a contact naming the other collider.
        static void Enter(Collider a, Collider b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self) continue;
                object message = a.isTrigger || b.isTrigger ? other
                    : new Collision { collider = other, contacts = new[] { new ContactPoint { thisCollider = self, otherCollider = other } } };
                foreach (var script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    EngineHost.Call(script, message is Collision ? "OnCollisionEnter" : "OnTriggerEnter", message);
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders())
            {
                c.Bounds(out var min, out var max);
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i), v = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
                    inside &= o > lo && o < hi;
                    if (Math.Abs(v) < 1e-6f) { if (o < lo || o > hi) exit = -1; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (inside || enter > exit || enter > best) continue;
                best = enter;
                hit = new RaycastHit { collider = c, distance = enter, point = origin + d * enter };
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }
}
