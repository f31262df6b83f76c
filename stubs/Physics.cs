// Stand-in for the Unity engine (not Unity's code): plain physics. Boxes that overlap send
// trigger or collision messages each FixedUpdate; rays hit boxes; nothing falls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position + center - size * 0.5f;
        internal Vector3 Max => transform.position + center + size * 0.5f;
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Never read here, so nothing falls whatever its value.
        /// </summary>
        public bool useGravity = true;
    }

    public class Collision
    {
        public readonly Collider collider;
        internal Collision(Collider other) => collider = other;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static IEnumerable<BoxCollider> Boxes()
            => Engine.Live().SelectMany(go => go.components).OfType<BoxCollider>();

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
        }

        /// <summary>One physics step: Enter, Stay and Exit for every pair that touches or stops touching.</summary>
        internal static void Step(Dictionary<(Collider, Collider), bool> contacts)
        {
            var boxes = Boxes().ToArray();
            var now = new Dictionary<(Collider, Collider), bool>();
            // Any two overlapping boxes on different objects make a contact with or without a
            // Rigidbody, unlike Unity, which needs one on at least one side, and solid boxes are
            // never pushed apart.
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                    if (boxes[i].owner != boxes[j].owner && Overlap(boxes[i], boxes[j]))
                        now[(boxes[i], boxes[j])] = boxes[i].isTrigger || boxes[j].isTrigger;
            foreach (var (pair, trigger) in contacts)
                if (!pair.Item1.destroyed && !pair.Item2.destroyed && (!now.TryGetValue(pair, out bool t) || t != trigger))
                    Send(pair, trigger, "Exit");
            foreach (var (pair, trigger) in now)
                Send(pair, trigger, contacts.TryGetValue(pair, out bool was) && was == trigger ? "Stay" : "Enter");
            contacts.Clear();
            foreach (var entry in now) contacts[entry.Key] = entry.Value;
        }

        static void Send((Collider a, Collider b) pair, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            // Disabled scripts get nothing here, unlike Unity, which also sends collision and
            // trigger messages to disabled scripts.
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (var mb in self.owner.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.enabled) Engine.Call(mb, message, trigger ? other : (object)new Collision(other));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            foreach (var box in Boxes())
            {
                Vector3 min = box.Min, max = box.Max;
                if (Inside(origin.x, min.x, max.x) && Inside(origin.y, min.y, max.y) && Inside(origin.z, min.z, max.z)) continue;
                float near = 0, far = maxDistance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)
                    && Slab(origin.z, direction.z, min.z, max.z, ref near, ref far)) return true;
            }
            return false;
        }

        static bool Inside(float v, float min, float max) => v >= min && v <= max;

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return Inside(o, min, max);
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
