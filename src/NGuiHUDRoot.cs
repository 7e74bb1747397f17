/*
 * Awake puts this object in a static field; the last to wake overwrites it.
 */
using UnityEngine;

public class NGuiHUDRoot : MonoBehaviour
{
	protected void Awake()
	{
		NGuiHUDRoot.go = base.gameObject;
	}

	public static GameObject go;
}
