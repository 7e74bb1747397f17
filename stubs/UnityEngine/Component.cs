// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (engine object model and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject?.transform; }
        }

        public override string name
        {
            get { return m_gameObject != null ? m_gameObject.name : base.name; }
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.name = value;
                }
            }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        internal void AttachTo(GameObject _gameObject)
        {
            m_gameObject = _gameObject;
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type _type)
        {
            return m_gameObject.GetComponent(_type);
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool _includeInactive)
        {
            return m_gameObject.GetComponentInChildren<T>(_includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(_includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_gameObject.GetComponentInParent<T>();
        }

        public Component GetComponentInParent(Type _type)
        {
            // Walks up every parent without checking whether the objects are active; Unity's
            // overload without includeInactive skips inactive objects.
            for (Transform t = transform; t != null; t = t.parent)
            {
                Component found = t.gameObject.GetComponent(_type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public bool CompareTag(string _tag)
        {
            return m_gameObject.CompareTag(_tag);
        }

        public void SendMessage(string _methodName)
        {
            SendMessage(_methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _methodName, SendMessageOptions _options)
        {
            SendMessage(_methodName, null, _options);
        }

        public void SendMessage(string _methodName, object _value)
        {
            SendMessage(_methodName, _value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string _methodName, object _value, SendMessageOptions _options)
        {
            // The options are ignored here, so a missing receiver passes silently; with
            // RequireReceiver, Unity logs an error when no component has the method.
            foreach (Component comp in m_gameObject.GetComponents<Component>())
            {
                EngineLoop.Invoke(comp, _methodName, _value);
            }
        }

        internal static void CopyFields(Component _from, Component _to)
        {
            for (Type t = _from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(_to, field.GetValue(_from));
                }
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            EngineLoop.ComponentDestroyed(this);
            m_gameObject?.components.Remove(this);
            base.DestroyNow();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled)
                {
                    return;
                }
                bool was = isActiveAndEnabled;
                m_enabled = value;
                EngineLoop.ActivationChanged(this, was);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            // Starts even on an inactive object in this stub; Unity refuses there, logs an error
            // and returns null.
            Coroutine co = new Coroutine(this, _routine);
            coroutines.Add(co);
            co.Step(Coroutine.WakeReason.Frame);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                co.Stop();
            }
        }

    }
}
