/*
 * Moves keyboard selection through a chain of linked objects: at start, an object flagged
 * startsSelected takes the parent UICamera's selection, and pressing Tab while it gets key events
 * hands selection to nextInput.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class UITabbingMono : MonoBehaviour
{
    #region Public Members

	public bool startsSelected;
	
	public UITabbingMono nextInput;
	
	#endregion

	#region Private Methods

	/// <summary>
	/// Filled lazily on first access and then cached; GetComponentInParent also searches this
	/// GameObject itself.
	/// </summary>
	UICamera mParentUICamera;	// Reference to the UICamera parent
	protected UICamera parentUICamera
	{
		get
		{
			if (mParentUICamera == null)
			{
				mParentUICamera = (UICamera) GetComponentInParent (typeof(UICamera));
			}
			return mParentUICamera;
		}
	}

	protected void Start ()
	{		
		if (startsSelected && parentUICamera != null)
        {   
            // An existing selection on an active object is left alone.
            if (parentUICamera.selectedObject == null || !NGUITools.GetActive(parentUICamera.selectedObject))
            {
                parentUICamera.selectedObject = gameObject;
            }  
		}
	}

	protected void OnKey (KeyCode key)
    {
        if (enabled)
        {
            if (NGUITools.GetActive(gameObject))
            {
	            // With no nextInput the chain ends here and Tab does nothing.
	            if(nextInput != null && key == KeyCode.Tab)
	            {
					parentUICamera.selectedObject = nextInput.gameObject;
	            }
            }
		}
	}
    #endregion
}
