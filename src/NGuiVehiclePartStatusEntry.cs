/*
 * Handles hover and click on one vehicle part entry. Hovering tints the part's mesh through its
 * highlight component. Clicking moves the part's item into the local player's bag, empties the
 * part and re-initializes the vehicle window.
 */
using UnityEngine;

public class NGuiVehiclePartStatusEntry : MonoBehaviour
{
	public void OnHover(bool _isOver)
	{
		// The condition reduces to this: the item type is not 0 and the part has a mesh.
		if (this.vehiclePartHighlight != null && this.part != null && (this.part.GetItemValue().type == 0 || !(this.part.GetMesh() == null)) && this.part.GetItemValue().type != 0)
		{
			this.vehiclePartHighlight.SetHighlighted(_isOver);
		}
	}

	public void OnClick()
	{
		if (this.part == null)
		{
			return;
		}
		ItemValue itemValue = this.part.GetItemValue();
		if (itemValue == null || itemValue == ItemValue.None || itemValue.type == 0)
		{
			return;
		}
		GameManager.Instance.World.GetLocalPlayer().bag.AddItem(new ItemStack(itemValue.Clone(), 1));
		itemValue.Clear();
		this.vehicleWdw.Initialize();
	}

	public UILabel lblPartName;

	public UILabel lblPartQuality;

	public UISprite sprite;

	public VehiclePart part;

	public NGuiWdwVehicle vehicleWdw;

	public NGuiVehiclePartHighlight vehiclePartHighlight;
}
