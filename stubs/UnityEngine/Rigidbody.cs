// Stand-in for UnityEngine.Rigidbody (engine physics): a body whose colliders a sweep moves along a
// direction against the other colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }

        /// <summary>Every enabled collider that the body's boxes, moved up to _distance along _direction, run into.</summary>
        public RaycastHit[] SweepTestAll(Vector3 _direction, float _distance)
        {
            Vector3 dir = _direction.normalized;
            Collider[] own = GetComponentsInChildren<Collider>().Where(c => c.enabled && !c.isTrigger).ToArray();
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider other in Physics.Colliders())
            {
                if (other.isTrigger || own.Contains(other))
                {
                    continue;
                }
                float best = float.MaxValue;
                foreach (Collider mine in own)
                {
                    Bounds b = mine.bounds;
                    Bounds target = other.bounds;
                    target.Expand(b.size);
                    float t;
                    if (Physics.IntersectRay(target, b.center, dir, out t) && t <= _distance && t < best)
                    {
                        best = t;
                    }
                }
                if (best != float.MaxValue)
                {
                    hits.Add(new RaycastHit { collider = other, distance = best, point = other.bounds.ClosestPoint(transform.position + dir * best) });
                }
            }
            return hits.ToArray();
        }
    }
}
