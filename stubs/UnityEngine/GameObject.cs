// Stand-in for UnityEngine.GameObject (engine object model): components, activation, hierarchy lookup.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool m_activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string _name)
        {
            name = _name;
            transform = new Transform();
            transform.AttachTo(this);
            components.Add(transform);
        }

        public GameObject(string _name, params Type[] _components) : this(_name)
        {
            foreach (Type type in _components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag being set is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any number is kept as the layer here, while Unity logs an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool _value)
        {
            if (_value == m_activeSelf)
            {
                return;
            }
            List<Behaviour> before = transform.SelfAndDescendants().SelectMany(t => t.gameObject.components.OfType<Behaviour>()).ToList();
            bool[] wasActive = before.Select(b => b.isActiveAndEnabled).ToArray();
            m_activeSelf = _value;
            for (int i = 0; i < before.Count; i++)
            {
                EngineLoop.ActivationChanged(before[i], wasActive[i]);
            }
        }

        public bool CompareTag(string _tag)
        {
            return tag == _tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            Component comp = (Component)Activator.CreateInstance(_type, true);
            comp.AttachTo(this);
            components.Add(comp);
            EngineLoop.ComponentAdded(comp);
            return comp;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type _type)
        {
            return components.FirstOrDefault(c => !c.destroyed && _type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>(false).FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return GetComponentsInChildren<T>(_includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            return transform.SelfAndDescendants()
                .Where(t => _includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        }

        public void SendMessage(string _methodName, object _value, SendMessageOptions _options)
        {
            transform.SendMessage(_methodName, _value, _options);
        }

        public T GetComponentInParent<T>()
        {
            // Inactive objects in the parent chain are searched too here, while Unity's
            // GetComponentInParent without includeInactive returns only components on active
            // objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Only the bare name is compared here, so a name with slashes matches no object, while
        /// Unity treats such a name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string _name)
        {
            lock (live)
            {
                return live.OfType<GameObject>().FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == _name);
            }
        }

        internal GameObject Clone(Transform _parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.layer = layer;
            copy.m_activeSelf = m_activeSelf;
            copy.transform.CopyFrom(transform);
            if (_parent != null)
            {
                copy.transform.SetParent(_parent, false);
            }
            foreach (Component comp in components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component added = (Component)Activator.CreateInstance(comp.GetType(), true);
                Component.CopyFields(comp, added);
                added.AttachTo(copy);
                copy.components.Add(added);
                EngineLoop.ComponentAdded(added);
            }
            foreach (Transform child in transform.Children().ToList())
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in transform.Children().ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component comp in components.ToList())
            {
                comp.DestroyNow();
            }
            transform.SetParent(null);
            base.DestroyNow();
        }
    }
}
