// Stand-in for UnityEngine.Transform (engine object model): hierarchy and local/world placement.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public void SetParent(Transform _parent)
        {
            SetParent(_parent, true);
        }

        public void SetParent(Transform _parent, bool _worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            m_parent?.children.Remove(this);
            m_parent = _parent;
            m_parent?.children.Add(this);
            // Only position and rotation are restored here, and localScale stays as it was, unlike
            // Unity, which also changes the local scale so the world scale stays the same.
            if (_worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform GetChild(int _index)
        {
            return children[_index];
        }

        /// <summary>Finds a child by name; a path such as "a/b" descends through children.</summary>
        public Transform Find(string _name)
        {
            Transform current = this;
            foreach (string part in _name.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string _name)
        {
            return Find(_name);
        }

        public Vector3 TransformPoint(Vector3 _point)
        {
            Vector3 local = localRotation * Vector3.Scale(localScale, _point) + localPosition;
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 _point)
        {
            Vector3 p = m_parent == null ? _point : m_parent.InverseTransformPoint(_point);
            Vector3 unrotated = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
        }

        public void Rotate(Vector3 _eulerAngles)
        {
            localRotation = localRotation * Quaternion.Euler(_eulerAngles);
        }

        public void LookAt(Vector3 _worldPosition)
        {
            Vector3 dir = _worldPosition - position;
            if (dir.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }

        public void LookAt(Transform _target)
        {
            LookAt(_target.position);
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a copy of the child list taken when enumeration starts, so children added
            // or removed meanwhile are not seen, unlike Unity, whose enumerator reads the live
            // child list by index.
            return children.ToList().GetEnumerator();
        }

        internal IEnumerable<Transform> Children()
        {
            return children;
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in children.ToList())
            {
                foreach (Transform t in child.SelfAndDescendants())
                {
                    yield return t;
                }
            }
        }

        internal void CopyFrom(Transform _other)
        {
            localPosition = _other.localPosition;
            localRotation = _other.localRotation;
            localScale = _other.localScale;
        }
    }
}
