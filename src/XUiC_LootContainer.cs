/// <summary>The slots of an open loot container: they show its stacks, and a slot's change goes back into it.</summary>
public class XUiC_LootContainer : XUiC_ItemStackGrid
{
	private TileEntityLootContainer te;

	protected override XUiC_ItemStack.StackLocationTypes StackLocation
	{
		get
		{
			return XUiC_ItemStack.StackLocationTypes.LootContainer;
		}
	}

	/// <summary>Shows the container's stacks; it becomes the UI's open container, which sorting and taking all act on.</summary>
	public void SetSlots(TileEntityLootContainer _te, ItemStack[] _stacks)
	{
		this.te = _te;
		this.xui.lootContainer = _te;
		this.SetStacks(_stacks);
	}

	/// <summary>The slots follow the container, which sorting and other players change too.</summary>
	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.te != null)
		{
			this.SetStacks(this.te.GetItems());
		}
	}

	public override void HandleSlotChangedEvent(int _slotNumber, ItemStack _stack)
	{
		this.te.UpdateSlot(_slotNumber, _stack);
		this.te.SetModified();
	}
}
