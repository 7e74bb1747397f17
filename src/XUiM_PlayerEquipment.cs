/*
 * Maps item slot tags to equipment slots and moves items between the player's inventory and
 * layered equipment slots. Each logical slot owns a fixed list of equipment indices, built once in
 * the static constructor. Lookups scan that list in order and treat the first non-empty index as
 * the slot's item. Equipping goes from GetUISlot through the name map to a logical slot, clears
 * the current occupant, stores the new item, then raises the events. The events and lookup tables
 * are static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiM_PlayerEquipment : XUiModel
{
	private Equipment equipment;

	public bool IsOpen;

	private XUi xui;

	/// <summary>
	/// For each logical slot, the equipment indices in the order lookups scan them. A slot may list
	/// several indices, so one logical slot can cover more than one layer.
	/// </summary>
	private static Dictionary<EquipmentSlots, int[]> slotIndicesBySlot;

	/// <summary>
	/// Static, so one subscription receives refreshes raised by every instance; the handler gets
	/// the raising model as its argument.
	/// </summary>
	private static XUiEvent_RefreshEquipment refreshEquipmentHandler;

	private static XUiEvent_EquipmentSlotSetOutsideSlots itemStackSetOutsideSlotsHandler;

	/// <summary>
	/// Built on the first name lookup; its keys are lowercase.
	/// </summary>
	private static Dictionary<string, int> equipSlotNameMap;

	private static Dictionary<string, int> enumEquipSlotNameMap;

	public Equipment Equipment
	{
		get
		{
			return this.equipment;
		}
	}

	static XUiM_PlayerEquipment()
	{
		XUiM_PlayerEquipment.slotIndicesBySlot = new EnumDictionary<EquipmentSlots, int[]>();
		// The second GetSlotIndex argument runs 0 to 3. Layer 1 is listed before layer 0 here, so
		// GetStackFromSlot reports a layer-1 item ahead of a layer-0 one.
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Headgear, new int[]
		{
			Equipment.GetSlotIndex(0, 1),
			Equipment.GetSlotIndex(0, 0),
			Equipment.GetSlotIndex(0, 2),
			Equipment.GetSlotIndex(0, 3)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Eyewear, new int[]
		{
			Equipment.GetSlotIndex(1, 1),
			Equipment.GetSlotIndex(1, 0),
			Equipment.GetSlotIndex(1, 2),
			Equipment.GetSlotIndex(1, 3)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Face, new int[]
		{
			Equipment.GetSlotIndex(2, 1),
			Equipment.GetSlotIndex(2, 0),
			Equipment.GetSlotIndex(2, 2),
			Equipment.GetSlotIndex(2, 3)
		});
		// Jacket, ChestArmor and Shirt divide the indices that share first argument 3, and
		// LegArmor and Legs divide those with 5, so each of these checks only its own layers.
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Jacket, new int[]
		{
			Equipment.GetSlotIndex(3, 3)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.ChestArmor, new int[]
		{
			Equipment.GetSlotIndex(3, 2)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Shirt, new int[]
		{
			Equipment.GetSlotIndex(3, 1),
			Equipment.GetSlotIndex(3, 0)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Hands, new int[]
		{
			Equipment.GetSlotIndex(4, 1),
			Equipment.GetSlotIndex(4, 0),
			Equipment.GetSlotIndex(4, 2),
			Equipment.GetSlotIndex(4, 3)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.LegArmor, new int[]
		{
			Equipment.GetSlotIndex(5, 3)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Legs, new int[]
		{
			Equipment.GetSlotIndex(5, 2),
			Equipment.GetSlotIndex(5, 1),
			Equipment.GetSlotIndex(5, 0)
		});
		XUiM_PlayerEquipment.slotIndicesBySlot.Add(EquipmentSlots.Feet, new int[]
		{
			Equipment.GetSlotIndex(6, 1),
			Equipment.GetSlotIndex(6, 0),
			Equipment.GetSlotIndex(6, 2),
			Equipment.GetSlotIndex(6, 3)
		});
	}

	public XUiM_PlayerEquipment(XUi _xui, EntityPlayerLocal _player)
	{
		// Without a player, xui and equipment stay unset.
		if (_player == null)
		{
			return;
		}
		this.xui = _xui;
		this.equipment = _player.equipment;
	}

	public static event XUiEvent_RefreshEquipment HandleRefreshEquipment
	{
		add
		{
			XUiM_PlayerEquipment.refreshEquipmentHandler = (XUiEvent_RefreshEquipment)Delegate.Combine(XUiM_PlayerEquipment.refreshEquipmentHandler, value);
		}
		remove
		{
			XUiM_PlayerEquipment.refreshEquipmentHandler = (XUiEvent_RefreshEquipment)Delegate.Remove(XUiM_PlayerEquipment.refreshEquipmentHandler, value);
		}
	}

	public static event XUiEvent_EquipmentSlotSetOutsideSlots HandleItemStackSetOutsideSlots
	{
		add
		{
			XUiM_PlayerEquipment.itemStackSetOutsideSlotsHandler = (XUiEvent_EquipmentSlotSetOutsideSlots)Delegate.Combine(XUiM_PlayerEquipment.itemStackSetOutsideSlotsHandler, value);
		}
		remove
		{
			XUiM_PlayerEquipment.itemStackSetOutsideSlotsHandler = (XUiEvent_EquipmentSlotSetOutsideSlots)Delegate.Remove(XUiM_PlayerEquipment.itemStackSetOutsideSlotsHandler, value);
		}
	}

	/// <summary>
	/// Returns the stack the item replaced, or an empty stack if the slot was free. When the item
	/// maps to no slot, the given stack comes back unchanged.
	/// </summary>
	internal ItemStack EquipItem(ItemStack _eqStack)
	{
		EquipmentSlots slotFromStack = XUiM_PlayerEquipment.GetSlotFromStack(_eqStack);
		if (slotFromStack == EquipmentSlots.None)
		{
			return _eqStack;
		}
		ItemStack itemStack = this.GetStackFromSlot(slotFromStack);
		if (!itemStack.IsEmpty())
		{
			ItemClass forId = ItemClass.GetForId(itemStack.itemValue.type);
			// The old item is cleared at the index its own item class gives, which can differ from
			// the index the new item will use.
			int slotIndex = Equipment.GetSlotIndex((int)forId.EquipSlot, (int)forId.UmaSlotData.EquipmentLayer);
			this.Equipment.SetSlotItem(slotIndex, ItemValue.None.Clone(), true);
		}
		this.EquipStackInSlot(slotFromStack, _eqStack);
		// The slot is written before the event, quest tracking and refresh run, so all of them see
		// the new state.
		this.OnItemStackSetOutsideSlots(slotFromStack, _eqStack);
		QuestEventManager.Current.WoreItem(_eqStack.itemValue);
		this.RefreshEquipment();
		return itemStack;
	}

	/// <summary>
	/// True only when the first non-empty layer of the item's slot holds the same item type; the
	/// remaining layers are not checked.
	/// </summary>
	internal bool IsItemEquipped(ItemValue _item)
	{
		EquipmentSlots equipSlotFromSlotName = XUiM_PlayerEquipment.GetEquipSlotFromSlotName(XUiM_PlayerEquipment.GetUISlot(_item.type));
		if (equipSlotFromSlotName == EquipmentSlots.None)
		{
			return false;
		}
		ItemStack itemStack = this.GetStackFromSlot(equipSlotFromSlotName);
		return itemStack.itemValue.type == _item.type;
	}

	public void RefreshEquipment()
	{
		if (XUiM_PlayerEquipment.refreshEquipmentHandler != null)
		{
			XUiM_PlayerEquipment.refreshEquipmentHandler(this);
		}
	}

	private void OnItemStackSetOutsideSlots(EquipmentSlots _slot, ItemStack _itemStack)
	{
		if (XUiM_PlayerEquipment.itemStackSetOutsideSlotsHandler != null)
		{
			XUiM_PlayerEquipment.itemStackSetOutsideSlotsHandler(this, _slot, _itemStack);
		}
	}

	public static int[] GetSlotIndicesByEquipmentSlot(EquipmentSlots slot)
	{
		return XUiM_PlayerEquipment.slotIndicesBySlot[slot];
	}

	/// <summary>
	/// Clears every occupied index of the slot except ignoreIndex and moves each cleared item into
	/// the inventory, dropping it when AddItem fails. Returns true if at least one index was
	/// cleared.
	/// </summary>
	public bool UnequipOtherEquipmentLayers(EquipmentSlots slot, int ignoreIndex)
	{
		ItemValue itemValue = ItemValue.None.Clone();
		bool result = false;
		int[] array = XUiM_PlayerEquipment.slotIndicesBySlot[slot];
		for (int i = 0; i < array.Length; i++)
		{
			if (ignoreIndex != array[i])
			{
				ItemValue slotItem = this.Equipment.GetSlotItem(array[i]);
				if (!slotItem.IsEmpty())
				{
					itemValue = slotItem;
					if (itemValue != ItemValue.None)
					{
						ItemStack itemStack = ItemStack.Empty.Clone();
						itemStack.count = 1;
						itemStack.itemValue = itemValue;
						if (!this.xui.PlayerInventory.AddItem(itemStack, true))
						{
							this.xui.PlayerInventory.DropItem(itemStack);
						}
					}
					this.Equipment.SetSlotItem(array[i], ItemValue.None.Clone(), true);
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Wraps the first non-empty item, in list order, in a new stack of count 1. If every listed
	/// index is empty, the result is an empty stack.
	/// </summary>
	internal ItemStack GetStackFromSlot(EquipmentSlots _slot)
	{
		ItemStack result = ItemStack.Empty.Clone();
		int[] array = XUiM_PlayerEquipment.slotIndicesBySlot[_slot];
		for (int i = 0; i < array.Length; i++)
		{
			ItemValue slotItem = this.Equipment.GetSlotItem(array[i]);
			if (!slotItem.IsEmpty())
			{
				result.itemValue = slotItem;
				result.count = 1;
				return result;
			}
		}
		return result;
	}

	internal void EquipStackInSlot(EquipmentSlots _slot, ItemStack _itemStack)
	{
		ItemClass forId = ItemClass.GetForId(_itemStack.itemValue.type);
		// The target index comes from the item class's EquipSlot and layer, not from _slot.
		int slotIndex = Equipment.GetSlotIndex((int)forId.EquipSlot, (int)forId.UmaSlotData.EquipmentLayer);
		this.Equipment.SetSlotItem(slotIndex, _itemStack.itemValue.Clone(), true);
	}

	public static EquipmentSlots GetSlotFromStack(ItemStack stack)
	{
		string uISlot = XUiM_PlayerEquipment.GetUISlot(stack.itemValue.type);
		return XUiM_PlayerEquipment.GetEquipSlotFromSlotName(uISlot);
	}

	/// <summary>
	/// Case-insensitive through ToLower: "ChestArmor" becomes "chestarmor", maps to 4 and returns
	/// ChestArmor. Any other name, including the empty string GetUISlot gives for untagged items,
	/// returns None.
	/// </summary>
	public static EquipmentSlots GetEquipSlotFromSlotName(string slotName)
	{
		string key = slotName.ToLower();
		if (key != null)
		{
			int num;
			if (XUiM_PlayerEquipment.equipSlotNameMap == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(10);
				dictionary.Add("headgear", 0);
				dictionary.Add("eyewear", 1);
				dictionary.Add("face", 2);
				dictionary.Add("jacket", 3);
				dictionary.Add("chestarmor", 4);
				dictionary.Add("shirt", 5);
				dictionary.Add("hands", 6);
				dictionary.Add("legs", 7);
				dictionary.Add("feet", 8);
				dictionary.Add("legarmor", 9);
				XUiM_PlayerEquipment.equipSlotNameMap = dictionary;
			}
			if (XUiM_PlayerEquipment.equipSlotNameMap.TryGetValue(key, out num))
			{
				switch (num)
				{
				case 0:
					return EquipmentSlots.Headgear;
				case 1:
					return EquipmentSlots.Eyewear;
				case 2:
					return EquipmentSlots.Face;
				case 3:
					return EquipmentSlots.Jacket;
				case 4:
					return EquipmentSlots.ChestArmor;
				case 5:
					return EquipmentSlots.Shirt;
				case 6:
					return EquipmentSlots.Hands;
				case 7:
					return EquipmentSlots.Legs;
				case 8:
					return EquipmentSlots.Feet;
				case 9:
					return EquipmentSlots.LegArmor;
				}
			}
		}
		return EquipmentSlots.None;
	}

	/// <summary>
	/// Takes the same names as GetEquipSlotFromSlotName but groups them more coarsely. Jacket,
	/// chestarmor and shirt all give Chest, legs and legarmor give Legs, and an unknown name gives
	/// Count.
	/// </summary>
	public static XMLData.Item.EnumEquipmentSlot GetEnumEquipSlotFromSlotName(string slotName)
	{
		string key = slotName.ToLower();
		if (key != null)
		{
			int num;
			if (XUiM_PlayerEquipment.enumEquipSlotNameMap == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(10);
				dictionary.Add("headgear", 0);
				dictionary.Add("eyewear", 1);
				dictionary.Add("face", 2);
				dictionary.Add("jacket", 3);
				dictionary.Add("chestarmor", 4);
				dictionary.Add("shirt", 5);
				dictionary.Add("hands", 6);
				dictionary.Add("legs", 7);
				dictionary.Add("feet", 8);
				dictionary.Add("legarmor", 9);
				XUiM_PlayerEquipment.enumEquipSlotNameMap = dictionary;
			}
			if (XUiM_PlayerEquipment.enumEquipSlotNameMap.TryGetValue(key, out num))
			{
				switch (num)
				{
				case 0:
					return XMLData.Item.EnumEquipmentSlot.Head;
				case 1:
					return XMLData.Item.EnumEquipmentSlot.Eyes;
				case 2:
					return XMLData.Item.EnumEquipmentSlot.Face;
				case 3:
					return XMLData.Item.EnumEquipmentSlot.Chest;
				case 4:
					return XMLData.Item.EnumEquipmentSlot.Chest;
				case 5:
					return XMLData.Item.EnumEquipmentSlot.Chest;
				case 6:
					return XMLData.Item.EnumEquipmentSlot.Hands;
				case 7:
					return XMLData.Item.EnumEquipmentSlot.Legs;
				case 8:
					return XMLData.Item.EnumEquipmentSlot.Feet;
				case 9:
					return XMLData.Item.EnumEquipmentSlot.Legs;
				}
			}
		}
		return XMLData.Item.EnumEquipmentSlot.Count;
	}

	/// <summary>
	/// Reads the item class's SlotOverrideTags with hyphens removed and returns a single tag as it
	/// is. For a comma list it returns the first entry not starting with "DM_", so "DM_A,Shirt"
	/// gives "Shirt". An unknown item, a missing property or a list of only DM_ entries gives an
	/// empty string.
	/// </summary>
	public static string GetUISlot(int _itemType)
	{
		if (ItemClass.GetForId(_itemType) == null || !ItemClass.GetForId(_itemType).Properties.Values.ContainsKey("SlotOverrideTags"))
		{
			return string.Empty;
		}
		string text = ItemClass.GetForId(_itemType).Properties.Values["SlotOverrideTags"].Replace("-", string.Empty);
		if (!text.Contains(","))
		{
			return text;
		}
		string[] array = text.Split(new char[]
		{
			','
		});
		for (int i = 0; i < array.Length; i++)
		{
			if (!array[i].StartsWith("DM_"))
			{
				return array[i];
			}
		}
		return string.Empty;
	}
}
