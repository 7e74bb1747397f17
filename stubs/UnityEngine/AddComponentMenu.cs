// Stand-in for UnityEngine.AddComponentMenu (engine editor): the menu path under which the editor lists a component.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public readonly string componentMenu;

        public AddComponentMenu(string _menuName)
        {
            this.componentMenu = _menuName;
        }
    }
}
