using System.Collections.Generic;

/// <summary>
/// A slot of the character window's equipment grid: the item worn there, on any of the equipment
/// indices (layers) the slot covers. A press swaps it with the dragged stack when nothing is
/// dragged or the dragged item is worn in this slot; hovering shows the item's defence in the
/// character frame.
/// </summary>
public class XUiC_EquipmentStack : XUiController
{
	public ItemStack ItemStack = ItemStack.Empty.Clone();

	public readonly List<int> SlotIndices = new List<int>();

	public EquipmentSlots EquipSlot = EquipmentSlots.None;

	public int SlotNumber;

	public XUiC_ItemInfoWindow InfoWindow;

	public XUiC_CharacterFrameWindow FrameWindow;

	public event XUiEvent_SlotChangedEventHandler SlotChangedEvent;

	/// <summary>The item shown; setting it tells no one.</summary>
	public ItemValue ItemValue
	{
		get
		{
			return this.ItemStack.itemValue;
		}
		set
		{
			this.ItemStack = value.IsEmpty() ? ItemStack.Empty.Clone() : new ItemStack(value, 1);
			this.RefreshBindings(false);
		}
	}

	protected override void OnPressed(int _mouseButton)
	{
		XUiC_DragAndDropWindow dragAndDrop = this.xui.dragAndDrop;
		ItemStack held = dragAndDrop.CurrentStack;
		if (held.IsEmpty() ? this.ItemStack.IsEmpty() : XUiM_PlayerEquipment.GetSlotFromStack(held) != this.EquipSlot)
		{
			return;
		}
		dragAndDrop.CurrentStack = this.ItemStack;
		this.ItemStack = held;
		this.RefreshBindings(false);
		if (this.SlotChangedEvent != null)
		{
			this.SlotChangedEvent(this.SlotNumber, held);
		}
	}

	protected override void OnHovered(OnHoverEventArgs _e)
	{
		if (this.FrameWindow != null)
		{
			this.FrameWindow.ShowDefenseValues(_e.IsOver ? this : null);
		}
	}
}
