// Stand-in for the Unity engine's physics (the engine is not rebuilt): colliders are boxes in world
// space, rays and capsule casts test them, and a character controller's move sends trigger
// messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual void WorldBox(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

        internal bool Contains(Vector3 p, Vector3 grow)
        {
            Vector3 min, max;
            WorldBox(out min, out max);
            return p.x > min.x - grow.x && p.x < max.x + grow.x && p.y > min.y - grow.y && p.y < max.y + grow.y
                && p.z > min.z - grow.z && p.z < max.z + grow.z;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 aMin, aMax, bMin, bMax;
            WorldBox(out aMin, out aMax);
            other.WorldBox(out bMin, out bMax);
            return aMin.x < bMax.x && aMax.x > bMin.x && aMin.y < bMax.y && aMax.y > bMin.y && aMin.z < bMax.z && aMax.z > bMin.z;
        }

        internal static void Box(Vector3 centre, Vector3 size, out Vector3 min, out Vector3 max)
        {
            Vector3 half = new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2f;
            min = centre - half;
            max = centre + half;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            // The box ignores the transform's rotation and stays aligned to the world axes, unlike
            // Unity, where a box collider turns with its transform.
            Box(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size), out min, out max);
        }
    }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float height = 2f;
        public float radius = 0.5f;
        private List<Collider> touching = new List<Collider>();

        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Box(transform.position + center, new Vector3(radius * 2f, height, radius * 2f), out min, out max);
        }

        // Moves the transform, then tells the triggers it starts or stops overlapping.
        public void Move(Vector3 motion)
        {
            // Moves straight through solid colliders and returns nothing, unlike Unity's Move,
            // which stops or slides at them and returns CollisionFlags.
            transform.position = transform.position + motion;
            List<Collider> now = new List<Collider>();
            foreach (Collider c in Physics.All())
                if (c.isTrigger && c != this && c.Overlaps(this)) now.Add(c);
            foreach (Collider c in touching.ToArray())
                if (!now.Contains(c) && !c.destroyed) Messages.Send(c.gameObject, "OnTriggerExit", this, true, false);
            // Trigger messages go only to the trigger's game object, while Unity also sends
            // OnTriggerEnter and OnTriggerExit to the controller's own object.
            foreach (Collider c in now)
                if (!touching.Contains(c)) Messages.Send(c.gameObject, "OnTriggerEnter", this, true, false);
            touching = now;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        internal static List<Collider> All()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Host.AllObjects())
                foreach (Component c in go.components.ToArray())
                    if (c is Collider && ((Collider)c).Live) list.Add((Collider)c);
            return list;
        }

        // Distance along a unit ray to a box grown by grow; a ray that starts inside hits nothing.
        private static bool Hit(Collider c, Vector3 origin, Vector3 dir, float maxDistance, Vector3 grow, out float distance)
        {
            distance = 0f;
            if (c.Contains(origin, grow)) return false;
            Vector3 min, max;
            c.WorldBox(out min, out max);
            min = min - grow;
            max = max + grow;
            float near = 0f, far = maxDistance;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { dir.x, dir.y, dir.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-08f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }

        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Vector3 grow)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in All())
            {
                float distance;
                // Trigger colliders are always skipped here, while Unity's casts hit triggers by
                // default.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!Hit(c, origin, dir, maxDistance, grow, out distance)) continue;
                RaycastHit h = new RaycastHit();
                h.collider = c;
                h.distance = distance;
                hits.Add(h);
            }
            hits.Sort(delegate(RaycastHit a, RaycastHit b) { return a.distance.CompareTo(b.distance); });
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = Cast(origin, direction, maxDistance, layerMask, Vector3.zero);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            // The mask -1 includes the Ignore Raycast layer, which Unity's default raycast mask
            // leaves out; CapsuleCast passes -1 too.
            return Cast(origin, direction, maxDistance, -1, Vector3.zero).ToArray();
        }

        // The capsule is taken as the box around it, swept along the direction.
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            Vector3 centre = (point1 + point2) / 2f;
            Vector3 grow = new Vector3(Math.Abs(point1.x - point2.x) / 2f + radius, Math.Abs(point1.y - point2.y) / 2f + radius, Math.Abs(point1.z - point2.z) / 2f + radius);
            List<RaycastHit> hits = Cast(centre, direction, maxDistance, -1, grow);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }
    }
}
