/*
 * Sends the attached UIInput's value as an xuiRecusiveInput message to its grandparent object;
 * nothing happens if no receiver exists.
 */
using UnityEngine;

public class GameOptionRecursiveInputMono : MonoBehaviour
{
	protected void OnInput(string text)
	{
		base.transform.parent.parent.gameObject.SendMessage("xuiRecusiveInput", GetComponent<UIInput>().value, SendMessageOptions.DontRequireReceiver);
	}
}
