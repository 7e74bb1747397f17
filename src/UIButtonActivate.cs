/*
 * On click, sets the target object's active flag to the state value; without a target nothing
 * happens.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;

	public bool state = true;

	protected void OnClick()
	{
		this.ApplyState();
	}

	private void ApplyState()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
