/*
 * Reports caps, num and scroll lock as off, since every getter returns false.
 */
using UnityEngine;

public class ToggleCapsLock : MonoBehaviour
{
	public static bool GetCapsLock()
	{
		return false;
	}
	public static bool GetNumLock()
	{
		return false;
	}
	public static bool GetScrollLock()
	{
		return false;
	}
}
