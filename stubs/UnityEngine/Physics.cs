// Stand-in for UnityEngine.Physics (engine physics): ray, sphere-sweep and overlap queries answered against the enabled
// colliders of active objects, by their world bounds, filtered by the objects' layers; and each frame
// OnTriggerEnter for the colliders that came into a trigger since the frame before.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        private static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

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
                if ((_layerMask & (1 << collider.gameObject.layer)) != 0 && IntersectRay(collider.bounds, _ray.origin, _ray.direction, out distance) && distance <= best)
                {
                    best = distance;
                    _hitInfo = new RaycastHit { collider = collider, distance = distance, point = _ray.origin + _ray.direction * distance };
                }
            }
            return _hitInfo.collider != null;
        }

        public static bool SphereCast(Ray _ray, float _radius, out RaycastHit _hitInfo, float _maxDistance, int _layerMask)
        {
            return SphereCast(_ray.origin, _radius, _ray.direction, out _hitInfo, _maxDistance, _layerMask);
        }

        /// <summary>The nearest collider that a sphere of _radius meets moving from _origin along _direction within _maxDistance.</summary>
        public static bool SphereCast(Vector3 _origin, float _radius, Vector3 _direction, out RaycastHit _hitInfo, float _maxDistance, int _layerMask)
        {
            _hitInfo = default(RaycastHit);
            float best = _maxDistance;
            foreach (Collider collider in Colliders())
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

        /// <summary>The enabled colliders on the mask's layers whose box comes within _radius of _position.</summary>
        public static Collider[] OverlapSphere(Vector3 _position, float _radius, int _layerMask)
        {
            return Colliders().Where(c => ((1 << c.gameObject.layer) & _layerMask) != 0 && (c.bounds.ClosestPoint(_position) - _position).sqrMagnitude <= _radius * _radius).ToArray();
        }

        /// <summary>Slab test: the distance along the ray at which it enters the box (0 when it starts inside); false when it misses it.</summary>
        internal static bool IntersectRay(Bounds _bounds, Vector3 _origin, Vector3 _dir, out float _distance)
        {
            float tMin = 0f;
            float tMax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(_dir[i]) < 1E-08f)
                {
                    if (_origin[i] < _bounds.min[i] || _origin[i] > _bounds.max[i])
                    {
                        _distance = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (_bounds.min[i] - _origin[i]) / _dir[i];
                float t2 = (_bounds.max[i] - _origin[i]) / _dir[i];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            _distance = tMin;
            return tMin <= tMax;
        }

        /// <summary>Sends OnTriggerEnter to both objects of each collider pair that began to overlap a trigger.</summary>
        internal static void UpdateTriggers()
        {
            List<Collider> colliders = Colliders();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders)
                {
                    if (other != trigger && trigger.bounds.Intersects(other.bounds))
                    {
                        KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, other);
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            trigger.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
                            other.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
            touching = now;
        }
    }
}
