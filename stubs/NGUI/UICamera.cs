// Stand-in for the game's modified NGUI UICamera (UI library): it keeps the object under the pointer,
// the fall-through object, the pointer's position and the buttons pressed and released this frame, which the input
// (or a caller playing it) sets; Notify delivers an event message to an object, as a click does.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum MouseButton
    {
        LeftButton,
        RightButton,
        MiddleButton
    }

    public GameObject fallThrough;

    public GameObject hoveredObject;

    public Vector2 mousePosition;

    public readonly HashSet<MouseButton> buttonsDown = new HashSet<MouseButton>();

    public readonly HashSet<MouseButton> buttonsUp = new HashSet<MouseButton>();

    public Camera cachedCamera
    {
        get { return this.GetComponent<Camera>(); }
    }

    public bool GetMouseButtonDown(MouseButton _button)
    {
        return this.buttonsDown.Contains(_button);
    }

    public bool GetMouseButtonUp(MouseButton _button, bool _ignoreUI)
    {
        return this.buttonsUp.Contains(_button);
    }

    public Vector2 GetMousePosition()
    {
        return this.mousePosition;
    }

    /// <summary>Sends the event message (OnClick, OnHover, OnPress...) to the components of the object.</summary>
    public static void Notify(GameObject _go, string _funcName, object _obj)
    {
        if (_go != null && _go.activeInHierarchy)
        {
            _go.transform.SendMessage(_funcName, _obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The buttons count as pressed for one frame.</summary>
    protected void LateUpdate()
    {
        this.buttonsDown.Clear();
        this.buttonsUp.Clear();
    }
}
