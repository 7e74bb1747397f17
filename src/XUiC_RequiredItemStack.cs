using System;

/// <summary>
/// A slot that takes only the stacks its requirement allows: a press swaps the slot's stack with
/// the one the player drags, when the dragged stack is allowed (else the listeners of FailedSwap
/// hear of it). A take-only slot gives its stack but takes none; a locked slot does neither.
/// </summary>
public class XUiC_RequiredItemStack : XUiC_ItemStack
{
	public enum RequiredTypes
	{
		ItemClass,
		Combine
	}

	public RequiredTypes RequiredType;

	public ItemClass RequiredItemClass;

	public bool TakeOnly;

	public XUiC_ItemInfoWindow InfoWindow;

	public event Action<ItemStack> FailedSwap;

	protected override void OnPressed(int _mouseButton)
	{
		XUiC_DragAndDropWindow dragAndDrop = this.xui.dragAndDrop;
		if (this.ToolLock || this.HiddenLock || dragAndDrop == null)
		{
			return;
		}
		ItemStack held = dragAndDrop.CurrentStack;
		if (!held.IsEmpty())
		{
			if (this.TakeOnly)
			{
				return;
			}
			if (!this.Allows(held))
			{
				if (this.FailedSwap != null)
				{
					this.FailedSwap(held);
				}
				return;
			}
		}
		else if (this.ItemStack.IsEmpty())
		{
			return;
		}
		dragAndDrop.CurrentStack = this.ItemStack;
		this.ItemStack = held;
	}

	/// <summary>An item of the required class; for combining, an item with quality and no parts.</summary>
	private bool Allows(ItemStack _stack)
	{
		ItemClass itemClass = _stack.itemValue.ItemClass;
		if (this.RequiredType == RequiredTypes.Combine)
		{
			return _stack.itemValue.HasQuality && itemClass != null && !itemClass.HasParts;
		}
		return itemClass == this.RequiredItemClass;
	}
}
