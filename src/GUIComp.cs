/*
 * Base class for GUI widgets that draw themselves within a public, repositionable rectangle.
 */
using UnityEngine;

public abstract class GUIComp
{
    public Rect rect;


    public abstract void OnGUI();

    public virtual void OnGUILayout()
    {
    }

    public void SetPosition(int _x, int _y)
    {
        rect.x = _x;
        rect.y = _y;
    }
}
