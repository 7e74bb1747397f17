/*
 * Drives a three-slot combine window: two input slots take items of one type that have quality and
 * no parts, and a take-only output shows the result. Whenever an input changes,
 * RequiredSlot_SlotChangedEvent picks the better input as target, repairs a clone of it with the
 * other's remaining durability and may raise its quality up to a skill-based cap. Taking the
 * output empties both inputs and awards skill experience from the repairUsage that calculation
 * left behind. Opening clears every slot, and closing returns the inputs to the player's
 * inventory.
 */
using System;
using UnityEngine;

public class XUiC_CombineGrid : XUiC_ItemStackGrid
{
    private XUiC_RequiredItemStack requiredSlotA;
    private XUiC_RequiredItemStack requiredSlotB;
    private XUiC_RequiredItemStack outputSlot;

    /// <summary>
    /// The result currently offered in the output. While it is non-null, experience is still owed
    /// when the result is taken; it is cleared after the award or on close.
    /// </summary>
    private ItemStack outputStack;
    /// <summary>
    /// Experience for the pending result, set by RequiredSlot_SlotChangedEvent and read when the
    /// output is taken.
    /// </summary>
    private float repairUsage;

    protected override XUiC_ItemStack.StackLocationTypes StackLocation
    {
        get
        {
            return XUiC_ItemStack.StackLocationTypes.Merge;
        }
    }

    public override void Init()
    {
        base.Init();
        XUiController[] childrenByType = base.GetChildrenByType<XUiC_ItemStack>();
        // Slots are wired only when exactly three item-stack children exist, taken in child order
        // as input A, input B and output; otherwise the slot fields stay null.
        if (childrenByType.Length == 3)
        {
            this.requiredSlotA = (XUiC_RequiredItemStack)childrenByType[0];
            this.requiredSlotB = (XUiC_RequiredItemStack)childrenByType[1];
            this.outputSlot = (XUiC_RequiredItemStack)childrenByType[2];

            this.requiredSlotA.StackLocation = XUiC_ItemStack.StackLocationTypes.Merge;
            this.requiredSlotB.StackLocation = XUiC_ItemStack.StackLocationTypes.Merge;
            this.outputSlot.StackLocation = XUiC_ItemStack.StackLocationTypes.Merge;

            this.requiredSlotA.RequiredType = this.requiredSlotB.RequiredType = this.outputSlot.RequiredType = XUiC_RequiredItemStack.RequiredTypes.Combine;

            this.requiredSlotA.SlotChangedEvent += this.RequiredSlot_SlotChangedEvent;
            this.requiredSlotB.SlotChangedEvent += this.RequiredSlot_SlotChangedEvent;
            // The output stays locked until a valid result is placed, and TakeOnly lets the player
            // remove it but not drop items into it.
            this.outputSlot.HiddenLock = true;
            this.outputSlot.SlotChangedEvent += this.OutputSlot_SlotChangedEvent;
            this.outputSlot.TakeOnly = true;

            this.requiredSlotA.FailedSwap += this.RequiredSlot_FailedSwap;
            this.requiredSlotB.FailedSwap += this.RequiredSlot_FailedSwap;
        }
    }

    private void RequiredSlot_FailedSwap(ItemStack itemStack)
    {
        ItemClass forId = ItemClass.GetForId(itemStack.itemValue.type);
        // This is the rule SetRequiredSlot applies: only items with quality and without parts are
        // accepted, so any other item gets this tooltip.
        if (!itemStack.itemValue.HasQuality || forId.HasParts)
        {
            GameManager.ShowTooltip(this.xui.playerUI.entityPlayer, Localization.Get("ttRepairableOnly", string.Empty));
        }
    }

    private void OutputSlot_SlotChangedEvent(int idx, ItemStack newStack)
    {
        // An emptied output means the result was taken. The inputs it was built from are consumed,
        // and experience is awarded once because outputStack is then cleared.
        if (newStack.IsEmpty())
        {
            this.requiredSlotA.ItemStack = ItemStack.Empty.Clone();
            this.requiredSlotB.ItemStack = ItemStack.Empty.Clone();
            if (this.outputStack != null)
            {
                Skill skill = this.xui.playerUI.entityPlayer.Skills.GetSkill(this.outputStack.itemValue.type, true);
                if (skill != null)
                {
                    // The experience is truncated, so a repairUsage of 2.5 gives 2.
                    skill.AddExperience((int)this.repairUsage, true, -1, true);
                }
                this.outputStack = null;
            }
        }
    }

    private void RequiredSlot_SlotChangedEvent(int idx, ItemStack newStack)
    {
        // An empty input or a type mismatch leaves nothing to combine.
        if (this.requiredSlotA.ItemStack.IsEmpty() || this.requiredSlotB.ItemStack.IsEmpty() || this.requiredSlotA.ItemStack.itemValue.type != this.requiredSlotB.ItemStack.itemValue.type)
        {
            // The handler is detached while the output is cleared so that, if clearing raises
            // SlotChangedEvent, it is not handled as the player taking a result, which would wipe
            // the inputs.
            this.outputSlot.SlotChangedEvent -= this.OutputSlot_SlotChangedEvent;
            this.outputSlot.ItemStack = ItemStack.Empty.Clone();
            this.outputSlot.HiddenLock = true;
            this.outputSlot.SlotChangedEvent += this.OutputSlot_SlotChangedEvent;
            return;
        }
        bool combined = false;
        bool updatedQuality = false;
        int num = 100;
        ItemStack targetStack;
        ItemStack sourceStack;
        // Higher quality wins the target role; on equal quality, fewer UseTimes wins. For example,
        // A and B both at quality 200 with A used 10 and B used 40 make A the target, and a full
        // tie makes B the target.
        if (this.requiredSlotA.ItemStack.itemValue.Quality > this.requiredSlotB.ItemStack.itemValue.Quality)
        {
            targetStack = this.requiredSlotA.ItemStack;
            sourceStack = this.requiredSlotB.ItemStack;
        }
        else if (this.requiredSlotB.ItemStack.itemValue.Quality > this.requiredSlotA.ItemStack.itemValue.Quality)
        {
            targetStack = this.requiredSlotB.ItemStack;
            sourceStack = this.requiredSlotA.ItemStack;
        } else if (this.requiredSlotA.ItemStack.itemValue.UseTimes < this.requiredSlotB.ItemStack.itemValue.UseTimes)
        {
            targetStack = this.requiredSlotA.ItemStack;
            sourceStack = this.requiredSlotB.ItemStack;
        }
        else
        {
            targetStack = this.requiredSlotB.ItemStack;
            sourceStack = this.requiredSlotA.ItemStack;
        }
        // Only the clone is changed, so the input stacks stay as they are until the output is
        // taken.
        ItemStack itemStack = targetStack.Clone();
        Skill skill = this.xui.playerUI.entityPlayer.Skills.GetSkill(targetStack.itemValue.type, true);
        float num2;
        if (skill != null)
        {
            num2 = 0f;
            this.xui.playerUI.entityPlayer.Skills.ModifyValue(Skill.Effects.CraftingQuality, ref num2, targetStack.itemValue.type, true);
            // The quality cap is the CraftingQuality modifier plus 100 (100 without a skill).
            num = (int)num2 + 100;
        }
        this.repairUsage = 0f;
        int num3 = 0;
        if (targetStack.itemValue.UseTimes != 0)
        {
            // Repair equals the source's remaining durability, capped at the target's wear. For
            // example, a source at 30/100 used and a target 50 used give 50 repair, with 20 left
            // over. repairUsage is then 100 / (100 - 50) = 2; a full repair of a worn-out item
            // counts as 100 / 1.
            int b = sourceStack.itemValue.MaxUseTimes - sourceStack.itemValue.UseTimes;
            num3 = Mathf.Min(b, itemStack.itemValue.UseTimes);
            itemStack.itemValue.UseTimes -= num3;
            this.repairUsage += (float)itemStack.itemValue.MaxUseTimes / (float)Mathf.Max(1, itemStack.itemValue.MaxUseTimes - num3);
            combined = true;
        }
        // Quality is raised only if the source still has durability after the repair, and the
        // target is below both the global maximum and the skill cap.
        if (sourceStack.itemValue.UseTimes + num3 < sourceStack.itemValue.MaxUseTimes && targetStack.itemValue.Quality < Constants.cItemMaxQuality && targetStack.itemValue.Quality < num)
        {
            float num4 = (float)(sourceStack.itemValue.MaxUseTimes - sourceStack.itemValue.UseTimes) / (float)sourceStack.itemValue.MaxUseTimes;
            // The quality gain is a tenth of the source's quality scaled by its remaining
            // fraction, with a minimum of 1. For example, quality 200 at 70/100 remaining gives
            // 14; a target at 95 with cap 100 is then limited to +5.
            float num5 = Math.Max(1f, sourceStack.itemValue.Quality * num4 * 0.1f);
            if (itemStack.itemValue.Quality + (int)num5 > num)
            {
                num5 = num - itemStack.itemValue.Quality;
            }
            itemStack.itemValue.Quality += (int)num5;
            if (itemStack.itemValue.Quality > Constants.cItemMaxQuality)
            {
                itemStack.itemValue.Quality = Constants.cItemMaxQuality;
            }
            // If no durability was restored, repairUsage is still 0 here, so a quality-only result
            // awards no experience.
            this.repairUsage *= num5;
            updatedQuality = true;
        }
        if (combined || updatedQuality)
        {
            this.outputSlot.ItemStack = itemStack;
            this.outputSlot.HiddenLock = false;
            this.outputStack = itemStack;
            return;
        }
        // This is reached when the target is unworn and no quality gain applies; the tooltip
        // reports the cap in num.
        this.outputSlot.SlotChangedEvent -= this.OutputSlot_SlotChangedEvent;
        this.outputSlot.ItemStack = ItemStack.Empty.Clone();
        this.outputSlot.HiddenLock = true;
        this.outputSlot.SlotChangedEvent += this.OutputSlot_SlotChangedEvent;
        GameManager.ShowTooltipWithAlert(this.xui.playerUI.entityPlayer, string.Format(Localization.Get("ttCombinedMaxQuality", string.Empty), num), "ui_denied");
    }

    public override void OnOpen()
    {
        base.OnOpen();
        if (this.ViewComponent != null && !this.ViewComponent.IsVisible)
        {
            this.ViewComponent.OnOpen();
            this.ViewComponent.IsVisible = true;
        }
        XUiC_ItemInfoWindow childByType = this.xui.GetChildByType<XUiC_ItemInfoWindow>();
        this.requiredSlotA.InfoWindow = childByType;
        this.requiredSlotB.InfoWindow = childByType;
        this.outputSlot.InfoWindow = childByType;
        this.IsDirty = true;
        // Every slot starts empty, so a result can come only from inputs placed while the window
        // is open.
        this.requiredSlotA.ItemStack = ItemStack.Empty.Clone();
        this.requiredSlotB.ItemStack = ItemStack.Empty.Clone();
        this.outputSlot.ItemStack = ItemStack.Empty.Clone();
        // Registers this grid as the open combine window; OnClose clears it again.
        this.xui.currentCombineGrid = this;
    }

    public override void OnClose()
    {
        base.OnClose();
        if (this.ViewComponent != null && this.ViewComponent.IsVisible)
        {
            this.ViewComponent.OnClose();
            this.ViewComponent.IsVisible = false;
        }

        this.IsDirty = true;
        XUiM_PlayerInventory playerInventory = this.xui.PlayerInventory;
        // Only the inputs go back to the inventory (to the ground when it is full). The output is
        // a clone built from them.
        if (!this.requiredSlotA.ItemStack.IsEmpty() && !playerInventory.AddItem(this.requiredSlotA.ItemStack, true))
        {
            playerInventory.DropItem(this.requiredSlotA.ItemStack);
        }
        if (!this.requiredSlotB.ItemStack.IsEmpty() && !playerInventory.AddItem(this.requiredSlotB.ItemStack, true))
        {
            playerInventory.DropItem(this.requiredSlotB.ItemStack);
        }
        // Any pending result is dropped, so closing before taking the output awards no experience.
        this.outputStack = null;
        this.xui.currentCombineGrid = null;
    }

    internal bool SetRequiredSlot(ItemClass _itemClass, ItemStack _itemStack)
    {
        // Fills A first and B only when A is occupied. It returns false when both are full or when
        // the item has no quality or has parts.
        if (this.requiredSlotA.ItemStack.IsEmpty())
        {
            if (_itemClass.HasQuality && !_itemClass.HasParts)
            {
                this.requiredSlotA.ItemStack = _itemStack;
                return true;
            }
        }
        else if (this.requiredSlotB.ItemStack.IsEmpty() && _itemClass.HasQuality && !_itemClass.HasParts)
        {
            this.requiredSlotB.ItemStack = _itemStack;
            return true;
        }
        return false;
    }
}
