/*
 * Shows a placeholder label over each item slot of the parent window while that slot is empty and
 * not tool-locked. Init collects the labels and the parent's item stacks as two arrays matched by
 * index. OnOpen syncs every label and subscribes to each stack's slot and tool-lock events, and
 * OnClose removes those handlers so that reopening the window does not subscribe twice.
 */
using UnityEngine;

public class XUiC_SlotPreview : XUiController
{
    public XUiC_SlotPreview()
    {
    }

    public override void Init()
    {
        base.Init();
        this.Vlabels = base.GetChildrenById(A.US.ZZ(257620), null);   
        // The stacks are taken from the parent, so they are siblings of this controller; label i
        // belongs to stack i, so there must be at least as many labels as stacks.
        this.items = parent.GetChildrenByType<XUiC_ItemStack>(null);
    }

    public override void OnOpen()
    {
        for (int i = 0; i < items.Length; i++)
        {
            this.handleSlotChangedEvent(i, ((XUiC_ItemStack)this.items[i]).ItemStack);
            ((XUiC_ItemStack)this.items[i]).SlotChangedEvent += this.handleSlotChangedEvent;
            ((XUiC_ItemStack)this.items[i]).ToolLockChangedEvent += this.handleToolLockChangedEvent;
            XUiC_ItemStack xuic_ItemStack = (XUiC_ItemStack)this.items[i];
            this.Vlabels[i].ViewComponent.IsVisible = (((XUiC_ItemStack)this.items[i]).ItemStack.IsEmpty() && xuic_ItemStack.ToolLock == false);
        }
    }
    private void handleToolLockChangedEvent(int _stackIndex, ItemStack _stackInSlot, bool locked)
    {
        // The lock state arrives with the event, so the stack's own ToolLock property is not read
        // here.
        this.Vlabels[_stackIndex].ViewComponent.IsVisible = (_stackInSlot.IsEmpty() && locked == false);
    }

    public override void OnClose()
    {
        for (int i = 0; i < items.Length; i++)
        {
            ((XUiC_ItemStack)this.items[i]).SlotChangedEvent -= this.handleSlotChangedEvent;
            ((XUiC_ItemStack)this.items[i]).ToolLockChangedEvent -= this.handleToolLockChangedEvent;
        }
    }

    private void handleSlotChangedEvent(int _slotNumber, ItemStack _stackInSlot)
    {
        // The event carries the new stack but not the lock state, so the lock is read from the
        // matching stack controller.
        this.Vlabels[_slotNumber].ViewComponent.IsVisible = _stackInSlot.IsEmpty() && !((XUiC_ItemStack)this.items[_slotNumber]).ToolLock;
    }

    private XUiController[] Vlabels;

    private XUiController[] items;
}
