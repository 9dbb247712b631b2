// A stand-in for the Unity engine, not Unity: rigidbodies moved by their forces on the water's
// plane (no gravity, no contacts: the host delivers collisions and triggers with SendMessage),
// box colliders, raycasts and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 centerOfMass;

        float turnSpeed;
        Vector3 force;
        float torque;

        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            Vector3 arm = position - (transform.position + transform.rotation * centerOfMass);
            this.force += force;
            torque += arm.z * force.x - arm.x * force.z;
        }

        /// <summary>
        /// Turns the frame's forces into velocity and position, and their torque about y into
        /// turning, each slowed by its drag.
        /// </summary>
        internal void Step(float seconds)
        {
            if (!isKinematic)
            {
                BoxCollider box = GetComponent<BoxCollider>();
                Vector3 size = box == null ? new Vector3(1, 1, 1) : Vector3.Scale(box.size, transform.lossyScale);
                float inertia = mass * (size.x * size.x + size.z * size.z) / 12f;
                velocity = (velocity + force / mass * seconds) / (1 + drag * seconds);
                turnSpeed = (turnSpeed + torque / inertia * seconds) / (1 + angularDrag * seconds);
                transform.position += velocity * seconds;
                transform.rotation = Quaternion.AngleAxis(turnSpeed * Mathf.Rad2Deg * seconds, Vector3.up) * transform.rotation;
            }
            force = Vector3.zero;
            torque = 0;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// Finds the nearest box collider on the given layers that the ray enters within
        /// maxDistance; boxes are scaled with their objects but not rotated, and a box that holds
        /// the origin is not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            direction = direction.normalized;
            foreach (BoxCollider box in Engine.Active<BoxCollider>())
            {
                if ((layerMask & 1 << box.gameObject.layer) == 0)
                {
                    continue;
                }
                Vector3 scale = box.transform.lossyScale;
                Vector3 centre = box.transform.position + Vector3.Scale(box.center, scale) - origin;
                Vector3 half = Vector3.Scale(box.size, scale) / 2;
                float near = 0, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float low = centre[axis] - Math.Abs(half[axis]), high = centre[axis] + Math.Abs(half[axis]);
                    if (Math.Abs(direction[axis]) < 1e-6f)
                    {
                        far = low <= 0 && high >= 0 ? far : -1;
                        continue;
                    }
                    float t1 = low / direction[axis], t2 = high / direction[axis];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0 && near <= far && near < hitInfo.distance)
                {
                    hitInfo.distance = near;
                }
            }
            return hitInfo.distance <= maxDistance;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>
        /// Gives each new name the next free user layer, from 8 on.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.ContainsKey(layerName))
            {
                layers[layerName] = 8 + layers.Count;
            }
            return layers[layerName];
        }
    }
}
