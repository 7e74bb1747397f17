/*
 * Releasing a press over this object drops the item being dragged, if any, into the world.
 */
using UnityEngine;

public class NGuiDropDraggedItemInWorld : MonoBehaviour
{
	private void Start()
	{
		this.dragAndDropItemRoot = base.GetComponentInParent<LocalPlayerUI>().nguiDragAndDropItemRoot;
	}

	protected void OnPress(bool _isDown)
	{
		if (!_isDown)
		{
			if (this.dragAndDropItemRoot.item != null)
			{
				this.dragAndDropItemRoot.item.DropInWorld();
			}
		}
	}

	private NGuiDragAndDropItemRoot dragAndDropItemRoot;
}
