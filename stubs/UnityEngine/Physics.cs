// Stand-in for UnityEngine.Physics (engine physics): ray queries answered against the enabled
// colliders of active objects, by their world bounds, filtered by the objects' layers.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        internal static List<Collider> Colliders()
        {
            lock (Object.live)
            {
                return Object.live.OfType<Collider>().Where(_c => !_c.destroyed && _c.enabled && _c.gameObject != null && _c.gameObject.activeInHierarchy).ToList();
            }
        }

        internal static bool Overlap(Bounds _a, Bounds _b)
        {
            return _a.min.x < _b.max.x && _a.max.x > _b.min.x && _a.min.y < _b.max.y && _a.max.y > _b.min.y && _a.min.z < _b.max.z && _a.max.z > _b.min.z;
        }

        /// <summary>The nearest collider on the ray within _maxDistance whose layer is in _layerMask.</summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hitInfo, float _maxDistance, int _layerMask)
        {
            _hitInfo = default(RaycastHit);
            float best = _maxDistance;
            foreach (Collider collider in Colliders())
            {
                float distance;
                if ((_layerMask & (1 << collider.gameObject.layer)) != 0 && IntersectRay(collider.bounds, _ray, out distance) && distance <= best)
                {
                    best = distance;
                    _hitInfo = new RaycastHit { collider = collider, distance = distance, point = _ray.origin + _ray.direction * distance };
                }
            }
            return _hitInfo.collider != null;
        }

        /// <summary>Slab test: the distance along the ray at which it enters the box (0 when it starts inside).</summary>
        private static bool IntersectRay(Bounds _box, Ray _ray, out float _distance)
        {
            float near = 0f;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float origin = _ray.origin[i];
                float dir = _ray.direction[i];
                if (Mathf.Abs(dir) < 1e-8f)
                {
                    if (origin < _box.min[i] || origin > _box.max[i])
                    {
                        _distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (_box.min[i] - origin) / dir;
                float t2 = (_box.max[i] - origin) / dir;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            _distance = near;
            return near <= far;
        }
    }
}
