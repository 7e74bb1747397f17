// Stand-in for UnityEngine.RequireComponent (engine): names the components its class needs on its object.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type _requiredComponent)
        {
            this.m_Type0 = _requiredComponent;
        }
    }
}
