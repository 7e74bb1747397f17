/*
 * Only stores a public content height; its Awake is empty.
 */
using UnityEngine;

public class NGuiGridPanelClipping : MonoBehaviour
{
	protected void Awake()
	{
	}

	public float ContentHeight;
}
