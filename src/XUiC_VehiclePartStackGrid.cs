/// <summary>The slots of the vehicle's parts: each shows the item that fills its part.</summary>
public class XUiC_VehiclePartStackGrid : XUiController
{
	public XUiC_VehicleContainer StorageContainer;

	public Vehicle CurrentVehicle;

	public XUiC_VehicleFrameWindow previewWindow;

	public void SetParts(VehiclePart[] _parts)
	{
		XUiController[] slots = this.GetChildrenByType<XUiC_BasePartStack>();
		for (int i = 0; i < slots.Length; i++)
		{
			((XUiC_BasePartStack)slots[i]).ItemStack = i < _parts.Length && !_parts[i].itemValue.IsEmpty() ? new ItemStack(_parts[i].itemValue, 1) : ItemStack.Empty.Clone();
		}
	}
}
