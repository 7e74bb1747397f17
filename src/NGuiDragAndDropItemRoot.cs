/*
 * Keeps the dragged item under the pointer each frame while one is set, and caches the UI root's
 * pixel size adjustment for other callers. Awake must run first: it sets the shared static root
 * and finds the camera that Update uses to map the pointer into world space.
 */
using UnityEngine;

public class NGuiDragAndDropItemRoot : MonoBehaviour
{
	protected void Awake()
	{
		NGuiDragAndDropItemRoot.uiRoot = this.UIRootTransform.GetComponent<UIRoot>();
		this.uiCamera = base.GetComponentInParent<UICamera>().GetComponent<Camera>();
	}

	public static float GetPixelRatioFactor(UIRoot _uiRoot)
	{
		// The factor is re-read only when unset or when the screen height changed since the last
		// read.
		if (NGuiDragAndDropItemRoot.screenRatioFactor == 0f || Screen.height != NGuiDragAndDropItemRoot.screenHeight)
		{
			NGuiDragAndDropItemRoot.screenRatioFactor = _uiRoot.pixelSizeAdjustment;
			NGuiDragAndDropItemRoot.screenHeight = Screen.height;
		}
		return NGuiDragAndDropItemRoot.screenRatioFactor;
	}

	protected void Update()
	{
		if (this.item != null)
		{
			Vector3 position = this.uiCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y - (float)this.uiCamera.pixelHeight * 0.023076924f, 0f));
			// The item sits three scaled units in front of the root on z.
			position.z = base.transform.position.z - 3f * base.transform.lossyScale.z;
			this.item.transform.position = position;
		}
	}

	public Transform UIRootTransform;

	public NGuiDragAndDropItem item;

	public static UIRoot uiRoot;

	private static float screenRatioFactor;

	private static int screenHeight;

	private Camera uiCamera;
}
