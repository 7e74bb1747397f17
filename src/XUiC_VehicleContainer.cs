/// <summary>The storage of the vehicle whose window is open: a change of a slot goes into the vehicle's bag.</summary>
public class XUiC_VehicleContainer : XUiC_ItemStackGrid
{
	protected override XUiC_ItemStack.StackLocationTypes StackLocation
	{
		get
		{
			return XUiC_ItemStack.StackLocationTypes.Vehicle;
		}
	}

	public void SetSlots(ItemStack[] _stacks)
	{
		this.SetStacks(_stacks);
	}

	protected override void UpdateBackend(ItemStack[] _stackList)
	{
		for (int i = 0; i < _stackList.Length; i++)
		{
			this.xui.vehicle.bag.SetSlot(i, _stackList[i]);
		}
	}
}
