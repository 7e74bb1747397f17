/*
 * Moves item stacks into, out of and within the loot container the XUi has open. AddItem merges
 * before taking a free slot, TakeAll empties filled slots into the player inventory, and
 * SortStacks compacts, merges and orders the slots, writing each back through UpdateSlot.
 */
using UnityEngine;


public class XUiM_LootContainer : XUiModel
{
	public static bool AddItem(ItemStack _itemStack, XUi _xui)
	{
		if (_xui.lootContainer == null)
			return false;
		
		// TryStackItem lowers _itemStack.count in place as it merges, so the check below sees only
		// the leftover; a fully merged stack returns true without using a new slot.
		_xui.lootContainer.TryStackItem(0, _itemStack);
		if (_itemStack.count > 0)
		{
			if (_xui.lootContainer.AddItem(_itemStack))
			{
				return true;
			}
			return false;
		}
		return true;
	}

	public static bool TakeAll(XUi _xui)
	{
		XUiM_PlayerInventory playerInventory = _xui.PlayerInventory;
		ItemStack[] items = _xui.lootContainer.items;
		bool flag = true;
		for (int i = 0; i < items.Length; i++)
		{
			if (!items[i].IsEmpty())
			{
				ItemStack itemStack = items[i].Clone();
				if (!playerInventory.AddItem(itemStack, true))
				{
					playerInventory.DropItem(itemStack);
					flag = false;
				}
				// The slot is cleared even when the stack could not fit, because it has then been
				// dropped instead.
				_xui.lootContainer.UpdateSlot(i, ItemStack.Empty.Clone());
			}
		}
		return flag;
	}

	public static void SortStacks(XUi _xui)
	{
		if (_xui.lootContainer == null)
		{
			return;
		}
		ItemStack[] array = _xui.lootContainer.items;
		for (int i = 0; i < array.Length - 1; i++)
		{
			if (array[i].IsEmpty())
			{
				for (int j = i + 1; j < array.Length; j++)
				{
					if (!array[j].IsEmpty())
					{
						array[i] = array[j];
						array[j] = ItemStack.Empty.Clone();
						break;
					}
				}
			}
			if (!array[i].IsEmpty())
			{
				ItemClass forId = ItemClass.GetForId(array[i].itemValue.type);
				// Free room left in this stack: a Stacknumber of 10 holding 6 leaves 4, so a later
				// same-type stack of 7 gives 4 and keeps 3.
				int num = forId.Stacknumber.Value - array[i].count;
				if (forId.HasQuality || num == 0)
				{
					continue;
				}
				for (int k = i + 1; k < array.Length; k++)
				{
					if (array[i].itemValue.type == array[k].itemValue.type)
					{
						int num2 = Utils.FastMin(array[k].count, num);
						array[i].count += num2;
						array[k].count -= num2;
						num -= num2;
						if (array[k].count == 0)
						{
							array[k] = ItemStack.Empty.Clone();
						}
					}
					if (num == 0)
					{
						break;
					}
				}
			}
			_xui.lootContainer.UpdateSlot(i, array[i]);
		}
		ItemStack[] array2 = StackSortUtil.SortStacks(array);
		for (int l = 0; l < array.Length; l++)
		{
			_xui.lootContainer.UpdateSlot(l, array2[l]);
		}
	}
}
