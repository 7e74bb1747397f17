// Stand-in for the game's modified NGUI UICamera (UI library): it keeps the object under the pointer,
// the fall-through object, the selected object, the pointer's position, the buttons held and those pressed and
// released this frame, and the button of the current event, which the input (or a caller playing it) sets; Notify delivers an event message to an object, as a click does.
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

    public enum ControlScheme
    {
        Mouse,
        Touch,
        Controller
    }

    public GameObject fallThrough;

    /// <summary>The button of the current event: -1 the left mouse button, -2 the right, -3 the middle.</summary>
    public int currentTouchID = -1;

    public GameObject selectedObject;

    /// <summary>Set while a text input is selected and takes the keys.</summary>
    public bool inputHasFocus;

    public ControlScheme currentScheme = ControlScheme.Mouse;

    public readonly HashSet<MouseButton> buttonsHeld = new HashSet<MouseButton>();

    public GameObject hoveredObject;

    public Vector2 mousePosition;

    public readonly SoftCursor softCursor = new SoftCursor();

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

    public bool GetMouseButton(MouseButton _button)
    {
        return this.buttonsHeld.Contains(_button);
    }

    public bool IsHighlighted(GameObject _go)
    {
        return _go != null && this.hoveredObject == _go;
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
