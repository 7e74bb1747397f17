using System;
using UnityEngine;

/// <summary>
/// The UI's view of the local player's items: the backpack, then the toolbelt's public slots.
/// Adding fills stacks of the same item first, then empty slots.
/// </summary>
public class XUiM_PlayerInventory : XUiModel
{
	private readonly EntityPlayerLocal player;

	public event Action OnBackpackItemsChanged;

	public event Action OnToolbeltItemsChanged;

	public XUiM_PlayerInventory(XUi _xui, EntityPlayerLocal _player)
	{
		this.player = _player;
		this.player.bag.OnBackpackItemsChangedInternal += () =>
		{
			if (this.OnBackpackItemsChanged != null)
			{
				this.OnBackpackItemsChanged();
			}
		};
		this.player.inventory.OnToolbeltItemsChangedInternal += () =>
		{
			if (this.OnToolbeltItemsChanged != null)
			{
				this.OnToolbeltItemsChanged();
			}
		};
	}

	public Inventory Toolbelt
	{
		get
		{
			return this.player.inventory;
		}
	}

	/// <summary>The backpack's slots, then the toolbelt's public ones (slot 8 holds an item in use).</summary>
	public ItemStack[] GetAllItemStacks()
	{
		ItemStack[] bag = this.player.bag.GetSlots();
		ItemStack[] all = new ItemStack[bag.Length + Inventory.PUBLIC_SLOTS];
		Array.Copy(bag, all, bag.Length);
		Array.Copy(this.player.inventory.GetSlots(), 0, all, bag.Length, Inventory.PUBLIC_SLOTS);
		return all;
	}

	public bool AddItem(ItemStack _itemStack)
	{
		return this.AddItem(_itemStack, true);
	}

	/// <summary>Adds as much of the stack as fits, taking it from the stack; true when all of it fit.</summary>
	public bool AddItem(ItemStack _itemStack, bool _playCollectSound)
	{
		ItemStack[] slots = this.GetAllItemStacks();
		ItemStack[] changed = (ItemStack[])slots.Clone();
		_itemStack.count = XUiM_PlayerInventory.addTo(changed, _itemStack);
		this.setChangedSlots(slots, changed);
		return _itemStack.count == 0;
	}

	/// <summary>Drops the stack into the world beside the player.</summary>
	public void DropItem(ItemStack _itemStack)
	{
		GameManager.Instance.ItemDropServer(_itemStack.Clone(), this.player.GetDropPosition(), Vector3.zero, this.player.entityId, 60f, false);
	}

	public int GetItemCount(ItemValue _itemValue)
	{
		return XUiM_PlayerInventory.CountIn(this.GetAllItemStacks(), _itemValue);
	}

	/// <summary>There are _multiplier times each of the stacks.</summary>
	public bool HasItems(ItemStack[] _itemStacks, int _multiplier = 1)
	{
		return XUiM_PlayerInventory.HasIn(this.GetAllItemStacks(), _itemStacks, _multiplier);
	}

	/// <summary>How many of the item the slots hold.</summary>
	public static int CountIn(ItemStack[] _slots, ItemValue _itemValue)
	{
		int count = 0;
		foreach (ItemStack stack in _slots)
		{
			if (!stack.IsEmpty() && stack.itemValue.type == _itemValue.type)
			{
				count += stack.count;
			}
		}
		return count;
	}

	/// <summary>The slots hold _multiplier times each of the stacks.</summary>
	public static bool HasIn(ItemStack[] _slots, ItemStack[] _itemStacks, int _multiplier)
	{
		foreach (ItemStack stack in _itemStacks)
		{
			if (XUiM_PlayerInventory.CountIn(_slots, stack.itemValue) < stack.count * _multiplier)
			{
				return false;
			}
		}
		return true;
	}

	public void RemoveItems(ItemStack[] _itemStacks, int _multiplier = 1)
	{
		foreach (ItemStack stack in _itemStacks)
		{
			this.RemoveItem(new ItemStack(stack.itemValue, stack.count * _multiplier));
		}
	}

	/// <summary>Takes the stack's count of its item, from the first slots holding it.</summary>
	public void RemoveItem(ItemStack _itemStack)
	{
		ItemStack[] slots = this.GetAllItemStacks();
		ItemStack[] changed = (ItemStack[])slots.Clone();
		XUiM_PlayerInventory.RemoveFrom(changed, _itemStack);
		this.setChangedSlots(slots, changed);
	}

	/// <summary>Whether _add would fit once _remove is taken out; nothing is moved.</summary>
	public bool CanSwapItems(ItemStack _remove, ItemStack _add)
	{
		ItemStack[] slots = this.GetAllItemStacks();
		XUiM_PlayerInventory.RemoveFrom(slots, _remove);
		return XUiM_PlayerInventory.addTo(slots, _add) == 0;
	}

	/// <summary>Puts the stack into the slots: onto stacks of its item first, then into empty slots. Returns what did not fit.</summary>
	private static int addTo(ItemStack[] _slots, ItemStack _stack)
	{
		int left = _stack.count;
		int max = ItemClass.GetForId(_stack.itemValue.type).Stacknumber.Value;
		for (int pass = 0; pass < 2; pass++)
		{
			for (int i = 0; i < _slots.Length && left > 0; i++)
			{
				bool same = !_slots[i].IsEmpty() && _slots[i].itemValue.type == _stack.itemValue.type;
				int moved = Math.Min(left, max - (same ? _slots[i].count : 0));
				if ((pass == 0 ? same : _slots[i].IsEmpty()) && moved > 0)
				{
					_slots[i] = new ItemStack(_stack.itemValue.Clone(), (same ? _slots[i].count : 0) + moved);
					left -= moved;
				}
			}
		}
		return left;
	}

	/// <summary>Takes the stack's count of its item from the first slots holding it.</summary>
	public static void RemoveFrom(ItemStack[] _slots, ItemStack _stack)
	{
		int left = _stack.count;
		for (int i = 0; i < _slots.Length && left > 0; i++)
		{
			if (!_slots[i].IsEmpty() && _slots[i].itemValue.type == _stack.itemValue.type)
			{
				int taken = Math.Min(left, _slots[i].count);
				left -= taken;
				_slots[i] = _slots[i].count == taken ? ItemStack.Empty.Clone() : new ItemStack(_slots[i].itemValue, _slots[i].count - taken);
			}
		}
	}

	private void setChangedSlots(ItemStack[] _before, ItemStack[] _after)
	{
		for (int i = 0; i < _after.Length; i++)
		{
			if (_after[i] != _before[i])
			{
				this.SetSlot(i, _after[i]);
			}
		}
	}

	private void SetSlot(int _idx, ItemStack _stack)
	{
		int bagSlots = this.player.bag.GetSlots().Length;
		if (_idx < bagSlots)
		{
			this.player.bag.SetSlot(_idx, _stack);
		}
		else
		{
			this.player.inventory.SetItem(_idx - bagSlots, _stack);
			this.player.inventory.OnUpdate();
		}
	}
}
