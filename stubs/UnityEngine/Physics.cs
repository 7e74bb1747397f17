// Stand-in for UnityEngine.Physics (engine physics): sphere sweeps answered against the enabled
// colliders of active objects, by their world bounds, filtered by the objects' layers.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public static bool SphereCast(Ray _ray, float _radius, out RaycastHit _hitInfo, float _maxDistance, int _layerMask)
        {
            return SphereCast(_ray.origin, _radius, _ray.direction, out _hitInfo, _maxDistance, _layerMask);
        }

        /// <summary>The nearest collider that a sphere of _radius meets moving from _origin along _direction within _maxDistance.</summary>
        public static bool SphereCast(Vector3 _origin, float _radius, Vector3 _direction, out RaycastHit _hitInfo, float _maxDistance, int _layerMask)
        {
            _hitInfo = default(RaycastHit);
            float best = _maxDistance;
            Collider[] colliders;
            lock (Object.live)
            {
                colliders = Object.live.OfType<Collider>().Where(_c => !_c.destroyed && _c.enabled && _c.gameObject.activeInHierarchy).ToArray();
            }
            foreach (Collider collider in colliders)
            {
                Bounds box = new Bounds(collider.bounds.center, collider.bounds.size + Vector3.one * (2f * _radius));
                float distance;
                if ((_layerMask & (1 << collider.gameObject.layer)) != 0 && IntersectRay(box, _origin, _direction.normalized, out distance) && distance <= best)
                {
                    best = distance;
                    _hitInfo = new RaycastHit { collider = collider, distance = distance, point = _origin + _direction.normalized * distance };
                }
            }
            return _hitInfo.collider != null;
        }

        /// <summary>Slab test: the distance along the ray at which it enters the box (0 when it starts inside).</summary>
        private static bool IntersectRay(Bounds _box, Vector3 _origin, Vector3 _dir, out float _distance)
        {
            float near = 0f;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(_dir[i]) < 1e-8f)
                {
                    if (_origin[i] < _box.min[i] || _origin[i] > _box.max[i])
                    {
                        _distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (_box.min[i] - _origin[i]) / _dir[i];
                float t2 = (_box.max[i] - _origin[i]) / _dir[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            _distance = near;
            return near <= far;
        }
    }
}
