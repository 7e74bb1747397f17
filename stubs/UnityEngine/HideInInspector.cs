// Stand-in for UnityEngine.HideInInspector (engine editor): marks a field the editor does not show.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
