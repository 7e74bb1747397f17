/// <summary>The input slots of a workstation: crafting there takes the ingredients from them.</summary>
public class XUiC_WorkstationInputGrid : XUiController
{
	public ItemStack[] Slots = ItemStack.CreateArray(5);

	public int GetItemCount(ItemValue _itemValue)
	{
		return XUiM_PlayerInventory.CountIn(this.Slots, _itemValue);
	}

	public bool HasItems(ItemStack[] _itemStacks, int _multiplier)
	{
		return XUiM_PlayerInventory.HasIn(this.Slots, _itemStacks, _multiplier);
	}

	/// <summary>Takes _multiplier times each stack's count, from the first slots holding its item.</summary>
	public void RemoveItems(ItemStack[] _itemStacks, int _multiplier)
	{
		foreach (ItemStack stack in _itemStacks)
		{
			XUiM_PlayerInventory.RemoveFrom(this.Slots, new ItemStack(stack.itemValue, stack.count * _multiplier));
		}
	}
}
