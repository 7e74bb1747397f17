/*
 * Shows the player's worn equipment as a fixed grid of slot controllers and writes the player's
 * drags and drops back into the equipment model. Init subscribes to the static equipment events,
 * and HandleShutdown must undo them. A refresh event only sets IsDirty, and the next Update
 * rebuilds the map from grid controllers to equipment slot indices, reads items with GetSlots and
 * pushes them through SetStacks. That numbering is what lets HandleSlotChangedEvent map a slot
 * number back to indices, clear the other layers and unequip items whose "Inventory_Occupied"
 * entries conflict.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_EquipmentStackGrid : XUiController
{
	public override void Init()
	{
		base.Init();
		this.itemControllers = base.GetChildrenByType<XUiC_EquipmentStack>(null);
		this.initControllers = true;
		this.IsDirty = false;
		// These events are static, so they outlive this controller until HandleShutdown removes
		// them.
		XUiM_PlayerEquipment.HandleRefreshEquipment += this.HandleRefreshEquipment;
		XUiM_PlayerEquipment.HandleItemStackSetOutsideSlots += this.HandleItemStackSetOutsideSlots;
		base.xui.OnShutdown += this.HandleShutdown;
	}

	private void HandleItemStackSetOutsideSlots(XUiM_PlayerEquipment _sender, EquipmentSlots _equipSlot, ItemStack _stack)
	{
		// Events from other players' equipment models are ignored. A refresh is requested only
		// when something was actually unequipped.
		if (base.xui.PlayerEquipment == _sender && this.HandleChangedOutsideSlot(_equipSlot, _stack))
		{
			base.xui.PlayerEquipment.RefreshEquipment();
		}
	}

	private void HandleRefreshEquipment(XUiM_PlayerEquipment _sender)
	{
		if (base.xui.PlayerEquipment == _sender)
		{
			// The grid is not redrawn here. The next Update rebuilds it.
			this.IsDirty = true;
			XUiC_CharacterFrameWindow childByType = base.xui.GetChildByType<XUiC_CharacterFrameWindow>();
			if (childByType != null)
			{
				childByType.ShowDefenseValues(null);
			}
		}
	}

	public void HandleShutdown()
	{
		XUiM_PlayerEquipment.HandleRefreshEquipment -= this.HandleRefreshEquipment;
		XUiM_PlayerEquipment.HandleItemStackSetOutsideSlots -= this.HandleItemStackSetOutsideSlots;
		base.xui.OnShutdown -= this.HandleShutdown;
	}

	protected virtual XUiC_ItemStack.StackLocationTypes StackLocation
	{
		get
		{
			return XUiC_ItemStack.StackLocationTypes.Equipment;
		}
	}

	public void SetEquipmentSlotIndexForStack(EquipmentSlots equipSlot, Equipment eq)
	{
		// The cast enum value is used directly as an index, so the child controller order must
		// match the EquipmentSlots values.
		XUiC_EquipmentStack xuiC_EquipmentStack = (XUiC_EquipmentStack)this.itemControllers[(int)equipSlot];
		if (xuiC_EquipmentStack != null)
		{
			xuiC_EquipmentStack.SlotIndices.Clear();
			xuiC_EquipmentStack.SlotIndices.AddRange(XUiM_PlayerEquipment.GetSlotIndicesByEquipmentSlot(equipSlot));
			xuiC_EquipmentStack.EquipSlot = equipSlot;
			// Registration order here becomes the slot number used by SetStacks and
			// HandleSlotChangedEvent.
			this.slotStacks.Add(xuiC_EquipmentStack);
		}
	}

	public override void Update(float _dt)
	{
		// With no world, IsDirty stays set, so the rebuild simply waits for a later frame.
		if (!GameManager.Instance || GameManager.Instance.World == null)
		{
			return;
		}
		if (this.IsDirty)
		{
			// While actionInProgress is set, the existing slot map is kept and only item values
			// are reread.
			if (!this.actionInProgress)
			{
				this.slotStacks.Clear();
				// With any other child count, slotStacks stays empty, so GetSlots returns an empty
				// array and no stack is filled.
				if (this.itemControllers.Length == 10)
				{
					Equipment equipment = base.xui.PlayerEquipment.Equipment;
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Headgear, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Eyewear, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Face, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Jacket, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.ChestArmor, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Shirt, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Hands, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.LegArmor, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Legs, equipment);
					this.SetEquipmentSlotIndexForStack(EquipmentSlots.Feet, equipment);
				}
			}
			this.items = this.GetSlots();
			this.SetStacks(this.items);
			this.IsDirty = false;
		}
		base.Update(_dt);
	}

	public virtual ItemValue[] GetSlots()
	{
		Equipment equipment = base.xui.PlayerEquipment.Equipment;
		List<ItemValue> list = new List<ItemValue>();
		for (int i = 0; i < this.slotStacks.Count; i++)
		{
			// Each grid slot shows the last non-empty item among its indices. For indices [a, b]
			// with only a filled it shows a; with both filled it shows b; with neither filled it
			// shows a fresh clone of ItemValue.None.
			ItemValue itemValue = ItemValue.None.Clone();
			for (int j = 0; j < this.slotStacks[i].SlotIndices.Count; j++)
			{
				ItemValue slotItem = equipment.GetSlotItem(this.slotStacks[i].SlotIndices[j]);
				if (!slotItem.IsEmpty())
				{
					itemValue = slotItem;
				}
			}
			list.Add(itemValue);
		}
		this.items = list.ToArray();
		return this.items;
	}

	private void SetGridSlots(ItemValue[] items)
	{
		if (!GameManager.Instance || GameManager.Instance.World == null)
		{
			return;
		}
		EntityPlayerLocal entityPlayer = base.xui.playerUI.entityPlayer;
		if (entityPlayer)
		{
			this.SetStacks(items);
		}
	}

	protected virtual void SetStacks(ItemValue[] stackList)
	{
		if (stackList == null)
		{
			return;
		}
		XUiC_ItemInfoWindow childByType = base.xui.GetChildByType<XUiC_ItemInfoWindow>();
		XUiC_CharacterFrameWindow childByType2 = base.xui.GetChildByType<XUiC_CharacterFrameWindow>();
		for (int i = 0; i < stackList.Length; i++)
		{
			if (this.itemControllers.Length <= i || stackList.Length <= i)
			{
				break;
			}
			XUiC_EquipmentStack xuiC_EquipmentStack = (XUiC_EquipmentStack)this.itemControllers[i];
			// Removing the handler before adding it keeps exactly one subscription, however often
			// SetStacks runs.
			xuiC_EquipmentStack.SlotChangedEvent -= this.HandleSlotChangedEvent;
			xuiC_EquipmentStack.ItemValue = stackList[i];
			xuiC_EquipmentStack.SlotChangedEvent += this.HandleSlotChangedEvent;
			xuiC_EquipmentStack.SlotNumber = i;
			xuiC_EquipmentStack.InfoWindow = childByType;
			xuiC_EquipmentStack.FrameWindow = childByType2;
		}
	}

	/// <summary>
	/// slotNumber indexes both slotStacks and items. SetStacks numbers the stacks in the order
	/// GetSlots builds, so that order must stay the same.
	/// </summary>
	public void HandleSlotChangedEvent(int slotNumber, ItemStack stack)
	{
		// An empty stack clears every equipment index behind the slot, not just one layer.
		if (stack.IsEmpty())
		{
			for (int i = 0; i < this.slotStacks[slotNumber].SlotIndices.Count; i++)
			{
				base.xui.PlayerEquipment.Equipment.SetSlotItem(this.slotStacks[slotNumber].SlotIndices[i], ItemValue.None.Clone(), true);
			}
		}
		else
		{
			ItemClass forId = ItemClass.GetForId(stack.itemValue.type);
			// The item's own equip slot and layer pick the one index that receives it. Every other
			// index of this grid slot is emptied first.
			int slotIndex = Equipment.GetSlotIndex((int)forId.EquipSlot, (int)forId.UmaSlotData.EquipmentLayer);
			for (int j = 0; j < this.slotStacks[slotNumber].SlotIndices.Count; j++)
			{
				if (slotIndex != this.slotStacks[slotNumber].SlotIndices[j])
				{
					base.xui.PlayerEquipment.Equipment.SetSlotItem(this.slotStacks[slotNumber].SlotIndices[j], ItemValue.None.Clone(), true);
				}
			}
			this.items[slotNumber] = stack.itemValue.Clone();
			EquipmentSlots equipSlot = this.slotStacks[slotNumber].EquipSlot;
			// Conflicting items are unequipped before the new item is placed. A refresh follows
			// only if something was removed.
			bool flag2 = this.HandleChangedOutsideSlot(equipSlot, stack);
			base.xui.PlayerEquipment.Equipment.SetSlotItem(slotIndex, stack.itemValue, true);
			QuestEventManager.Current.WoreItem(stack.itemValue);
			if (flag2)
			{
				base.xui.PlayerEquipment.RefreshEquipment();
			}
		}
		if (this.slotStacks[slotNumber].FrameWindow != null)
		{
			this.slotStacks[slotNumber].FrameWindow.ShowDefenseValues(null);
		}
	}

	private bool HandleChangedOutsideSlot(EquipmentSlots _equipSlot, ItemStack _item)
	{
		ItemClass forId = ItemClass.GetForId(_item.itemValue.type);
		// The property is a quoted, comma-separated list. An entry starting with "-" names a slot
		// the item blocks, so "\"-Eyewear,Face\"" yields ["-Eyewear","Face"] and only Eyewear is
		// unequipped.
		string[] array = forId.Properties.Values["Inventory_Occupied"].Replace("\"", string.Empty).Split(new char[]
		{
			','
		});
		bool result = false;
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].StartsWith("-"))
			{
				EquipmentSlots equipSlotFromSlotName = XUiM_PlayerEquipment.GetEquipSlotFromSlotName(array[i].Substring(1));
				if (base.xui.PlayerEquipment.UnequipOtherEquipmentLayers(equipSlotFromSlotName, -1))
				{
					result = true;
				}
			}
		}
		// This second pass covers the reverse case: other worn items that list the target slot as
		// blocked are themselves unequipped.
		for (int j = 0; j < this.slotStacks.Count; j++)
		{
			if (j != (int)_equipSlot && !this.slotStacks[j].ItemValue.IsEmpty())
			{
				EquipmentSlots equipSlot = this.slotStacks[j].EquipSlot;
				ItemClass forId2 = ItemClass.GetForId(this.slotStacks[j].ItemValue.type);
				string[] array2 = forId2.Properties.Values["Inventory_Occupied"].Replace("\"", string.Empty).Split(new char[]
				{
					','
				});
				for (int k = 0; k < array2.Length; k++)
				{
					if (array2[k].StartsWith("-"))
					{
						EquipmentSlots equipSlotFromSlotName2 = XUiM_PlayerEquipment.GetEquipSlotFromSlotName(array2[k].Substring(1));
						if (equipSlotFromSlotName2 == _equipSlot && base.xui.PlayerEquipment.UnequipOtherEquipmentLayers(equipSlot, -1))
						{
							result = true;
						}
					}
				}
			}
		}
		return result;
	}

	public override void OnOpen()
	{
		if (this.ViewComponent != null && !this.ViewComponent.IsVisible)
		{
			this.ViewComponent.IsVisible = true;
		}
		// Reopening forces a full rebuild on the next Update, so the grid reflects changes made
		// while it was closed.
		this.IsDirty = true;
	}

	public override void OnClose()
	{
		if (this.ViewComponent != null && this.ViewComponent.IsVisible)
		{
			this.ViewComponent.IsVisible = false;
		}
	}

	/// <summary>
	/// Child stack controllers in layout order, indexed by slot number in SetStacks.
	/// </summary>
	protected XUiController[] itemControllers;

	/// <summary>
	/// The values last built by GetSlots, in slot number order.
	/// </summary>
	protected ItemValue[] items;

	private bool actionInProgress;

	private bool initControllers;

	private readonly List<int> slotInitList = new List<int>();

	/// <summary>
	/// Grid stacks in the order Update registered them. An index into this list is a slot number.
	/// </summary>
	private readonly List<XUiC_EquipmentStack> slotStacks = new List<XUiC_EquipmentStack>();

	public enum UIEquipmentSlots
	{
		Headgear,
		Eyewear,
		Face,
		Shirt,
		Jacket,
		ChestArmor,
		Gloves,
		Backpack,
		Pants,
		Footwear,
		LegArmor
	}
}
