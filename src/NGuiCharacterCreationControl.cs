using UnityEngine;

public class NGuiCharacterCreationControl : MonoBehaviour 
{
    public Transform previewBase;
    private Transform rotatingObject;

    private UICamera myUIRef;

    private bool hasMouseOver;
    private bool isDragging;

    private Vector3 lastPosition = Vector3.zero;

    public NGuiCharacterCreationControl()
    {
    }

    void Awake()
    {
        myUIRef = transform.GetComponentInParent<UICamera>();
    }
    
    // Update is called once per frame
    public void Update () 
    {
        // Looked up every frame, so a replaced or removed Representation is picked up. When it is
        // absent nothing rotates.
        rotatingObject = previewBase.FindChild("Representation");

        if (rotatingObject == null)
        {
            //
            // Do nothing if there is nothing to rotate
            //
            return;
        }

        isDragging = (myUIRef.GetMouseButton(UICamera.MouseButton.LeftButton) && hasMouseOver);

        Vector2 mousePos = myUIRef.GetMousePosition();
        Vector3 currentPos = new Vector3(mousePos.x, mousePos.y);

        // While not dragging, lastPosition follows the mouse so a new drag starts with a zero
        // delta.
        if (!isDragging)
        {
            lastPosition = new Vector3(currentPos.x, currentPos.y);
        }

        if (isDragging)
        {
            // Each frame's change is capped at 8 degrees either way, and moving the mouse left
            // gives a positive turn.
            float deltaX = Mathf.Clamp((lastPosition.x - currentPos.x), -8.0f, 8.0f);
            float deltaY = Mathf.Clamp((currentPos.y - lastPosition.y), -8.0f, 8.0f);

            // Rebuilt from the y angle alone, so any x or z tilt is dropped. The modulo keeps the
            // angle under 360.
            rotatingObject.localRotation = Quaternion.AngleAxis((rotatingObject.localRotation.eulerAngles.y + deltaX) % 360.0f, Vector3.up);
            lastPosition = currentPos;
        }
	}

    // OnPress( isDown ) : Event sent when the object receives a mouse or touch event. 'isDown' parameter will be 'true' with a mouse/touch down event, followed by 'false' with a mouse/touch up event, be it the correct button or not. Note that OnPress won't be sent if the widget has no collider.

    public void OnPress(bool isDown)
    {
        // Release clears hover, so dragging won't resume until OnHover reports the pointer over
        // again.
        if (!isDown)
        {
            if (hasMouseOver)
            {
                hasMouseOver = false;
            }
        }
    }

    public void OnHover(bool isOver)
    {
        hasMouseOver = isOver;
    }
}
