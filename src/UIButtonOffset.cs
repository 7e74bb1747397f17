/*
 * Tweens a transform's local position away from a resting position in response to hover, press and
 * selection messages. Start records the resting position once, and each handler calls Start first
 * if it has not run, so offsets are added to that rest.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Offset")]
public class UIButtonOffset : MonoBehaviour
{
	private UICamera mParentCamera;

	public Transform tweenTarget;

	public Vector3 hover = Vector3.zero;

	public Vector3 pressed = new Vector3(2f, -2f);

	public float duration = 0.2f;

	private Vector3 mPos;

	private bool mStarted;

	protected UICamera parentUICamera
	{
		get
		{
			if (mParentCamera == null) mParentCamera = base.GetComponentInParent<UICamera>();
			return mParentCamera;
		}
	}

	protected void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = base.transform;
			mPos = tweenTarget.localPosition;
		}
	}

	protected void OnEnable()
	{
		if (mStarted && parentUICamera != null) OnHover(parentUICamera.IsHighlighted(base.gameObject));
	}

	protected void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			TweenPosition component = tweenTarget.GetComponent<TweenPosition>();
			if (component != null)
			{
				// Snaps back to rest and stops the tween, so the object is not left offset while
				// disabled.
				component.value = mPos;
				component.enabled = false;
			}
		}
	}

	protected void OnPress(bool isPressed)
	{
		if (!base.enabled) return;
		if (!mStarted) Start();
		// Press goes to rest plus pressed; on release it goes to rest plus hover if still
		// highlighted, else to rest. Rest (0,0,0) and press give (2,-2,0).
		TweenPosition.Begin(tweenTarget.gameObject, duration, (!isPressed) ? ((!parentUICamera.IsHighlighted(base.gameObject)) ? mPos : (mPos + hover)) : (mPos + pressed)).method = UITweener.Method.EaseInOut;
	}

	protected void OnHover(bool isOver)
	{
		if (!base.enabled) return;
		if (!mStarted) Start();
		TweenPosition.Begin(tweenTarget.gameObject, duration, (!isOver) ? mPos : (mPos + hover)).method = UITweener.Method.EaseInOut;
	}

	protected void OnSelect(bool isSelected)
	{
		// Deselection always clears the hover offset; selection applies it only under the
		// controller scheme.
		if (base.enabled && (!isSelected || parentUICamera.currentScheme == UICamera.ControlScheme.Controller)) OnHover(isSelected);
	}
}
