/*
 * Makes a key act like the pointer on this button: key down sends a hover-on message, and key up
 * sends hover-off followed by a click.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	private UICamera mParentCamera;

	public KeyCode keyCode;

	protected UICamera parentUICamera
	{
		get
		{
			if (mParentCamera == null) mParentCamera = base.GetComponentInParent<UICamera>();
			return mParentCamera;
		}
	}

	protected void Update()
	{
		// Nothing is sent while the parent UICamera reports input focus, and a key of None
		// disables the binding.
		if (!parentUICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;
			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
