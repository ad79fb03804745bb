// Stand-in for the Unity engine: bodies, colliders, contacts, line casts and layers. The host
// stands in for the physics engine: it builds each Collision and sends the contact callbacks.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        Vector3 force;

        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector3 position) => this.position = position;

        public void AddForce(Vector3 force) => this.force += force;

        /// <summary>One physics step: the forces of the step become velocity (mass 1), which moves the body.</summary>
        internal void Simulate()
        {
            if (constraints == RigidbodyConstraints.FreezeAll)
            {
                velocity = Vector3.zero;
            }
            else
            {
                velocity += force * Time.deltaTime;
                position += velocity * Time.deltaTime;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public struct ContactPoint
    {
        public ContactPoint(Collider otherCollider) => this.otherCollider = otherCollider;

        public Collider otherCollider { get; }
    }

    public class Collision
    {
        /// <summary>The side of a contact that is told of the other collider.</summary>
        public Collision(Collider collider, ContactPoint[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest point where the segment enters an enabled collider of an active object on a
        /// layer of the mask; each collider is a box of its object's world position and scale.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            Vector3 direction = end - start;
            foreach (Collider collider in StandInLoop.Active<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 center = collider.transform.position, half = collider.transform.lossyScale / 2;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = Axis(start, axis), step = Axis(direction, axis);
                    float low = Axis(center, axis) - Math.Abs(Axis(half, axis)), high = Axis(center, axis) + Math.Abs(Axis(half, axis));
                    if (step == 0)
                    {
                        if (origin < low || origin > high)
                        {
                            exit = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (low - origin) / step, t2 = (high - origin) / step;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                // A segment that starts inside the box enters it before 0, so it does not count.
                if (enter <= exit && enter >= 0 && enter <= 1 && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = start + direction * enter };
                }
            }
            return nearest <= 1;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    public struct LayerMask
    {
        /// <summary>The project's layer settings: Unity's built-in layers, then the project's own from 8.</summary>
        static readonly string[] layers =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "CameraBumper", "Walls", "Sliding Door", "Player",
        };

        int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(layer => layer >= 0).Aggregate(0, (mask, layer) => mask | 1 << layer);
    }
}
