/// <summary>The input slots of a workstation: crafting there takes the ingredients from them.</summary>
public class XUiC_WorkstationInputGrid : XUiController
{
	public ItemStack[] Slots = ItemStack.CreateArray(5);

	public int GetItemCount(ItemValue _itemValue)
	{
		int count = 0;
		foreach (ItemStack stack in this.Slots)
		{
			if (!stack.IsEmpty() && stack.itemValue.type == _itemValue.type)
			{
				count += stack.count;
			}
		}
		return count;
	}

	public bool HasItems(ItemStack[] _itemStacks, int _multiplier)
	{
		foreach (ItemStack stack in _itemStacks)
		{
			if (this.GetItemCount(stack.itemValue) < stack.count * _multiplier)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>Takes _multiplier times each stack's count, from the first slots holding its item.</summary>
	public void RemoveItems(ItemStack[] _itemStacks, int _multiplier)
	{
		foreach (ItemStack stack in _itemStacks)
		{
			int left = stack.count * _multiplier;
			for (int i = 0; i < this.Slots.Length && left > 0; i++)
			{
				if (!this.Slots[i].IsEmpty() && this.Slots[i].itemValue.type == stack.itemValue.type)
				{
					int taken = Utils.FastMin(left, this.Slots[i].count);
					left -= taken;
					this.Slots[i] = this.Slots[i].count == taken ? ItemStack.Empty.Clone() : new ItemStack(this.Slots[i].itemValue, this.Slots[i].count - taken);
				}
			}
		}
	}
}
