// Stand-in for UnityEngine.Object (engine object model): names, destruction, lookup of live objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();
        internal bool destroyed;
        private string m_name = string.Empty;

        public Object()
        {
            lock (live)
            {
                live.Add(this);
            }
        }

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// Unity gives each live object a unique instance ID. This stub uses the runtime's identity
        /// hash, which is not guaranteed to be unique between two objects.
        /// </summary>
        public int GetInstanceID()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static void Destroy(Object _obj)
        {
            Destroy(_obj, 0f);
        }

        public static void Destroy(Object _obj, float _t)
        {
            if (!(_obj is null))
            {
                EngineLoop.ScheduleDestroy(_obj, Time.time + _t);
            }
        }

        public static void DestroyImmediate(Object _obj)
        {
            if (!(_obj is null))
            {
                _obj.DestroyNow();
            }
        }

        /// <summary>
        /// The _allowDestroyingAssets flag is ignored here. Unity refuses to destroy assets unless
        /// the flag is true, but this stub destroys any object the same way.
        /// </summary>
        public static void DestroyImmediate(Object _obj, bool _allowDestroyingAssets)
        {
            DestroyImmediate(_obj);
        }

        /// <summary>
        /// Unity keeps the object alive across scene loads, but this stub has an empty body, so
        /// nothing is recorded and the call has no effect.
        /// </summary>
        public static void DontDestroyOnLoad(Object _obj)
        {
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
            lock (live)
            {
                live.Remove(this);
            }
        }

        public static Object FindObjectOfType(Type _type)
        {
            return FindObjectsOfType(_type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        /// <summary>The live objects of the type, in an array of that type (as the engine gives it).</summary>
        public static Object[] FindObjectsOfType(Type _type)
        {
            Object[] found;
            lock (live)
            {
                found = live.Where(o => !o.destroyed && _type.IsInstanceOfType(o) && !(o is Component c && !c.gameObject.activeInHierarchy)).ToArray();
            }
            Object[] typed = (Object[])Array.CreateInstance(_type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static T Instantiate<T>(T _original) where T : Object
        {
            return (T)Instantiate((Object)_original);
        }

        public static Object Instantiate(Object _original)
        {
            if (_original is GameObject go)
            {
                return go.Clone(null);
            }
            if (_original is Component comp)
            {
                return comp.gameObject.Clone(null).GetComponent(comp.GetType());
            }
            // Unity copies the original's serialized data into the clone. For a plain Object, this
            // stub instead builds a new instance with the type's parameterless constructor, so no
            // field values are carried over.
            return (Object)Activator.CreateInstance(_original.GetType());
        }

        public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
        {
            Object copy = Instantiate(_original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null)
            {
                t.position = _position;
                t.rotation = _rotation;
            }
            return copy;
        }

        public static Object Instantiate(Object _original, Transform _parent)
        {
            Object copy = Instantiate(_original);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            t?.SetParent(_parent, false);
            return copy;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = _a is null || _a.destroyed;
            bool bNull = _b is null || _b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public static implicit operator bool(Object _o)
        {
            return !(_o is null) && !_o.destroyed;
        }

        public override bool Equals(object _other)
        {
            return _other is Object o ? this == o : (_other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return GetInstanceID();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
