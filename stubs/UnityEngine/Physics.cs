// Stand-in for the Unity engine (not Unity itself): physics queries over sphere colliders, bodies
// pushed by forces, and a perspective camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal Vector3 Center { get { return transform.position; } }
        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            // The stub changes velocity as soon as AddForce is called, as one fixed step's
            // impulse; Unity gathers forces and applies them during the next physics step.
            velocity += force / mass * Time.fixedDeltaTime;
        }

        internal void Integrate(float dt)
        {
            transform.position += velocity * dt;
            velocity *= Mathf.Max(0, 1 - drag * dt);
        }
    }

    public static class Physics
    {
        static IEnumerable<SphereCollider> Candidates(int layerMask)
        {
            // Only sphere colliders are ever hit or overlapped in this stub; Unity tests every
            // collider shape.
            return Host.colliders.ToArray().OfType<SphereCollider>()
                .Where(c => c && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        // Distance along the ray to where it enters the sphere, or -1 for a miss.
        static float Enter(Vector3 origin, Vector3 dir, Vector3 center, float radius)
        {
            Vector3 m = origin - center;
            float b = Vector3.Dot(m, dir), c = Vector3.Dot(m, m) - radius * radius;
            // An origin inside the sphere counts as a hit at distance 0 here, whereas Unity's
            // Raycast does not detect colliders that contain its origin.
            if (c <= 0) return 0;
            float disc = b * b - c;
            if (b > 0 || disc < 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float extra, float maxDistance, int layerMask)
        {
            Vector3 dir = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (SphereCollider c in Candidates(layerMask))
            {
                float d = Enter(origin, dir, c.Center, c.WorldRadius + extra);
                if (d >= 0 && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = d, point = origin + dir * d });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = Cast(origin, direction, 0, maxDistance, layerMask).FirstOrDefault();
            return hitInfo.collider != null;
        }

        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask)
        {
            return Fill(Cast(origin, direction, radius, maxDistance, layerMask), results);
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
        {
            return Fill(Candidates(layerMask).Where(c => Vector3.Distance(c.Center, position) <= c.WorldRadius + radius).ToList<Collider>(), results);
        }

        public static int OverlapCapsuleNonAlloc(Vector3 point0, Vector3 point1, float radius, Collider[] results, int layerMask)
        {
            Vector3 axis = point1 - point0;
            float len2 = Vector3.Dot(axis, axis);
            return Fill(Candidates(layerMask).Where(c =>
            {
                float t = len2 > 0 ? Mathf.Clamp01(Vector3.Dot(c.Center - point0, axis) / len2) : 0;
                return Vector3.Distance(c.Center, point0 + axis * t) <= c.WorldRadius + radius;
            }).ToList<Collider>(), results);
        }

        static int Fill<T>(List<T> found, T[] results)
        {
            int n = Math.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = found[i];
            return n;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return Screen.width / (float)Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = Math.Abs(p.z) < 1e-5f ? 1e-5f : p.z;
            return new Vector3(0.5f + p.x / (z * TanHalf * Aspect) * 0.5f, 0.5f + p.y / (z * TanHalf) * 0.5f, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / Screen.width * 2 - 1) * TanHalf * Aspect;
            float y = (position.y / Screen.height * 2 - 1) * TanHalf;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>The point relative to the rectangle's pivot, on the screen-space canvas.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera argument and the rectangle's rotation and scale are ignored, and the
            // result is always true; Unity projects through the camera onto the rectangle's plane
            // and can return false.
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            return true;
        }
    }
}
