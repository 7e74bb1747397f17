using UnityEngine;

/// <summary>A piece of an immediate-mode window, laid out in its rect or in the window's layout.</summary>
public abstract class GUIComp
{
    protected Rect rect;

    public virtual void OnGUI()
    {
    }

    public virtual void OnGUILayout()
    {
    }
}
