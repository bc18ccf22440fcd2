// Stand-in for Unity's physics and navigation: Rigidbody, box colliders and their contacts, Physics.Raycast, NavMeshAgent.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
    public enum ForceMode { Force }

    public class Rigidbody : Component
    {
        /// <summary>
        /// angularVelocity is never applied to the rotation by the stub's Step, unlike Unity, which
        /// turns the body by it.
        /// </summary>
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true;
        internal Vector3? target;

        public void MovePosition(Vector3 position) => target = position;

        public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z) / mass * Time.fixedDeltaTime;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // Axis-aligned around its object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class CharacterController : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Rigidbody Body(Collider c) => c.GetComponent<Rigidbody>();

        // The least overlap of two boxes and its axis; not above zero when they are apart.
        static (float depth, int axis) Overlap(BoxCollider a, BoxCollider b)
        {
            (float depth, int axis) least = (float.PositiveInfinity, 0);
            for (int i = 0; i < 3; i++)
            {
                float depth = (a.size[i] + b.size[i]) / 2 - Math.Abs(a.transform.position[i] - b.transform.position[i]);
                if (depth < least.depth) least = (depth, i);
            }
            return least;
        }

        /// <summary>
        /// Only BoxColliders are tested, so a CharacterController is never hit, unlike Unity, where
        /// any enabled collider can be.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (var box in Engine.Live<BoxCollider>())
            {
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float enter = 0, exit = float.PositiveInfinity;
                bool holdsOrigin = true;
                for (int i = 0; i < 3; i++)
                {
                    holdsOrigin &= origin[i] >= min[i] && origin[i] <= max[i];
                    if (direction[i] == 0)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) exit = -1;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!holdsOrigin && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var agent in Engine.Live<NavMeshAgent>())
                if (agent.enabled && agent.destination is Vector3 destination)
                    agent.transform.position = Vector3.MoveTowards(agent.transform.position, destination, agent.speed * dt);
            foreach (var body in Engine.Live<Rigidbody>())
            {
                if (body.useGravity) body.velocity.y -= 9.81f * dt;
                if (body.target is Vector3 target) body.transform.position = target;
                body.target = null;
                body.transform.position += body.velocity * dt;
            }

            var boxes = Engine.Live<BoxCollider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || Body(a) == null && Body(b) == null || Overlap(a, b).depth <= 0) continue;
                    bool first = !contacts.Contains((a, b));
                    now.Add((a, b));
                    now.Add((b, a));
                    if (a.isTrigger || b.isTrigger)
                    {
                        var message = first ? "OnTriggerEnter" : "OnTriggerStay";
                        Engine.Broadcast(a.gameObject, message, b);
                        Engine.Broadcast(b.gameObject, message, a);
                    }
                    else if (first)
                    {
                        // The stub sends only OnCollisionEnter; Unity also sends OnCollisionStay
                        // and OnCollisionExit for solid contacts.
                        Engine.Broadcast(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Engine.Broadcast(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Engine.Broadcast(a.gameObject, "OnTriggerExit", b);
            contacts = now;

            // A body's solid box leaves the solid boxes of objects without a body along the shallowest axis, losing its speed into them.
            foreach (var a in boxes)
                foreach (var b in boxes)
                {
                    var body = Body(a);
                    if (body == null || a.isTrigger || b.isTrigger || Body(b) != null || a.gameObject == b.gameObject) continue;
                    var (depth, axis) = Overlap(a, b);
                    if (depth <= 0) continue;
                    float push = a.transform.position[axis] >= b.transform.position[axis] ? depth : -depth;
                    var position = a.transform.position;
                    position[axis] += push;
                    a.transform.position = position;
                    var velocity = body.velocity;
                    if (velocity[axis] * push < 0) velocity[axis] = 0;
                    body.velocity = velocity;
                }
        }
    }
}

namespace UnityEngine.AI
{
    // Moves straight toward its destination at speed: no navigation mesh is built.
    public class NavMeshAgent : Behaviour
    {
        /// <summary>
        /// acceleration is never read in this stub; Unity's agent speeds up and slows down by it.
        /// </summary>
        public float speed = 3.5f, acceleration = 8;
        internal Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;
    }
}
