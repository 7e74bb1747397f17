using UnityEngine;

namespace RWG2.PathGenerators
{
    /// <summary>
    /// A point of a cave: its centre and the square of its radius.
    /// </summary>
    public struct PathPoint3D
    {
        public CaveAbstract Parent;
        public Vector3 Point;
        public float RadiusSqr;
    }
}
