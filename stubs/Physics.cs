// Stand-in for the Unity engine's physics queries (UnityEngine): colliders are axis-aligned boxes
// around their object; there is no simulation, only overlap, ray, CharacterController moves and
// bodies falling onto the box below.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The box's size, centred on the object's position.</summary>
        public Vector3 size = Vector3.one;

        internal Vector3 Min => transform.position - size / 2f;
        internal Vector3 Max => transform.position + size / 2f;

        internal bool Overlaps(Collider other) =>
            Min.x <= other.Max.x && Max.x >= other.Min.x && Min.y <= other.Max.y && Max.y >= other.Min.y &&
            Min.z <= other.Max.z && Max.z >= other.Min.z;

        internal bool Contains(Vector3 p) =>
            p.x > Min.x && p.x < Max.x && p.y > Min.y && p.y < Max.y && p.z > Min.z && p.z < Max.z;

        /// <summary>Moving down to target, stops on the top of a solid box below; true if it did.</summary>
        internal bool Land(ref Vector3 target)
        {
            float halfHeight = size.y / 2f, bottom = transform.position.y - halfHeight;
            bool landed = false;
            foreach (var c in Physics.Active().Where(c => !c.isTrigger && c.gameObject != gameObject))
            {
                bool under = Math.Abs(c.transform.position.x - target.x) < (c.size.x + size.x) / 2f &&
                             Math.Abs(c.transform.position.z - target.z) < (c.size.z + size.z) / 2f;
                float top = c.Max.y;
                if (under && top <= bottom + 0.01f && top >= target.y - halfHeight)
                {
                    target.y = top + halfHeight;
                    landed = true;
                }
            }
            return landed;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>Moves by motion; a move downward stops on the top of a solid box below.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 target = transform.position + motion;
            isGrounded = motion.y <= 0f && Land(ref target);
            transform.position = target;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>The host's physics step: a body that is not kinematic and uses gravity falls
        /// until its collider box rests on a solid box below.</summary>
        internal void Fall(float seconds)
        {
            var box = GetComponent<Collider>();
            if (isKinematic || !useGravity || box == null)
                return;
            Vector3 target = transform.position + Vector3.down * 10f * seconds;
            box.Land(ref target);
            transform.position = target;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Active() =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>()).Where(c => c.enabled);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Distance(c, position) <= radius).ToArray();

        static float Distance(Collider c, Vector3 p)
        {
            Vector3 min = c.Min, max = c.Max;
            var closest = new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(closest, p);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity);

        /// <summary>The nearest box the ray enters; as in Unity, a box holding the origin is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var c in Active().Where(c => !c.Contains(ray.origin)))
            {
                float near = 0f, far = maxDistance;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] min = { c.Min.x, c.Min.y, c.Min.z }, max = { c.Max.x, c.Max.y, c.Max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f)
                    {
                        if (o[i] < min[i] || o[i] > max[i])
                            near = float.PositiveInfinity;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }
    }
}
