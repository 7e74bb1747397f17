/*
 * Shows the details of a selected active buff and falls back to a separate stats window when
 * nothing is selected. SetBuff stores the chosen entry and its notification and points the action
 * list at the entry. For a MultiBuff it also builds cure and cause item stacks, each with a count
 * of 1 or 0 depending on whether the player's inventory holds the item, and it looks up an active
 * overriding buff. GetBindingValue then reads the stored notification and override buff to fill
 * the name, icon, description and duration bindings. The stats and item info windows are found in
 * the "windowStats" group and cached by both Update and SetBuff.
 */
using System.Collections.Generic;

public class XUiC_BuffInfoWindow : XUiC_InfoWindow
{
    /// <summary>
    /// Notification of the selected entry; while it is null every binding in GetBindingValue yields
    /// an empty string.
    /// </summary>
    private EntityUINotification notification;
    /// <summary>
    /// This is a buff from the player's list whose class is named in the selected MultiBuff's
    /// overrides and which is flagged IsOverriden. It is passed to XUiM_PlayerBuffs.GetInfoFromBuff
    /// for the duration text.
    /// </summary>
    private Buff overrideBuff;

    /// <summary>
    /// Entry last passed to SetBuff with a non-null value; Deselect clears its Selected flag.
    /// </summary>
    private XUiC_ActiveBuffEntry ActiveBuffEntry;

    private XUiController buffDescriptionLabel;
    private XUiController buffIcon;
    private XUiController buffDuration;
    private XUiController buffName;
    private XUiController healsList;
    private XUiC_ItemActionList actionList;
    private XUiC_BuffItemList buffItemList;
    /// <summary>
    /// Both windows are resolved lazily from the "windowStats" group. SetBuff uses the item info
    /// window's visibility to decide whether to show the stats window.
    /// </summary>
    private XUiC_InfoWindow statsWindow;
    private XUiC_ItemInfoWindow winItemInfoWindow;

    public override void Init()
    {
        base.Init();
        // Most children are found by ID. The actionList child is cast so SetCraftingActionList can
        // be called on it, and the item list is found by type rather than by ID.
        this.buffDescriptionLabel = this.GetChildById("buffDescriptionLabel");
        this.buffDuration = this.GetChildById("buffTimer");
        this.buffIcon = this.GetChildById("buffIcon");
        this.buffName = this.GetChildById("buffName");
        this.healsList = this.GetChildById("healsList");
        this.actionList = (XUiC_ItemActionList)this.GetChildById("actionList");
        this.buffItemList = this.GetChildByType<XUiC_BuffItemList>();
    }

    public override void Deselect()
    {
        // Only unmarks the entry; the stored notification and bindings keep their values.
        if (this.ActiveBuffEntry != null)
        {
            this.ActiveBuffEntry.Selected = false;
        }
    }

    /// <summary>
    /// The stats and item info windows are looked up in the "windowStats" group on dirty frames
    /// (and by SetBuff), and each is cached after the first hit.
    /// </summary>
    public override void Update(float _dt)
    {
        base.Update(_dt);
        if (this.IsDirty)
        {
            if (this.statsWindow == null)
            {
                this.statsWindow = (XUiC_InfoWindow)base.xui.FindWindowGroupByName("windowStats").GetChildById("statsWindow");
            }
            if (this.winItemInfoWindow == null)
            {
                this.winItemInfoWindow = (XUiC_ItemInfoWindow)base.xui.FindWindowGroupByName("windowStats").GetChildById("winItemInfoWindow");
            }
        }
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        // Each known field falls back to an empty string when no notification is set but still
        // returns true, so the binding counts as handled; unknown field names return false.
        bool hasNotification = this.notification != null;
        string fieldName = binding.FieldName;
        if (fieldName != null)
        {
            switch (fieldName)
            {
                case "buffdescription":
                    value = ((!hasNotification) ? string.Empty : this.notification.Buff.Description);
                    return true;
                case "bufficon":
                    value = ((!hasNotification) ? string.Empty : this.notification.Icon);
                    return true;
                case "buffduration":
                    // The duration text depends on the player, the notification and any override
                    // buff found by the last SetBuff.
                    value = ((!hasNotification) ? string.Empty : XUiM_PlayerBuffs.GetInfoFromBuff(base.xui.playerUI.entityPlayer, this.notification, this.overrideBuff));
                    return true;
                case "buffname":
                    value = ((!hasNotification) ? string.Empty : this.notification.Buff.Name);
                    return true;
            }
        }
        return false;
    }

    public void SetBuff(XUiC_ActiveBuffEntry buffEntry)
    {
        if (this.statsWindow == null)
        {
            this.statsWindow = (XUiC_InfoWindow)base.xui.FindWindowGroupByName("windowStats").GetChildById("statsWindow");
        }
        if (this.winItemInfoWindow == null)
        {
            this.winItemInfoWindow = (XUiC_ItemInfoWindow)base.xui.FindWindowGroupByName("windowStats").GetChildById("winItemInfoWindow");
        }

        // A null entry leads to the stats window, and this path returns before any stored state
        // changes, so the previous entry and notification remain.
        if (this.statsWindow != null && buffEntry == null)
        {
            // Open the stats window instead.
            if (!this.winItemInfoWindow.ViewComponent.IsVisible)
            {
                this.statsWindow.ViewComponent.IsVisible = true;
            }
            return;
        }

        this.ActiveBuffEntry = buffEntry;
        // The notification may be null. isValid records that before the action list and refresh
        // run, and it decides the fallback at the end.
        this.notification = buffEntry.Notification;

        bool isValid = this.notification != null;

        // Setup the actionlist
        this.actionList.SetCraftingActionList(XUiC_ItemActionList.ItemActionListTypes.Buff, buffEntry);

        // Setup Cures/Causes
        List<ItemStack> curesList = new List<ItemStack>();
        List<ItemStack> causesList = new List<ItemStack>();
        // Cures, causes and the override are only rebuilt for a MultiBuff. For any other buff the
        // item list and overrideBuff keep their values from the previous selection.
        if (buffEntry.Notification != null)
        {
            if (buffEntry.Notification.Buff != null)
            {
                if (buffEntry.Notification.Buff is MultiBuff)
                {
                    MultiBuff ourMultiBuff = buffEntry.Notification.Buff as MultiBuff;
                    List<string> cureList = ourMultiBuff.MultiBuffClass.Cures;

                    // Loop over cures, get list
                    for (int i = 0; i < cureList.Count; i++)
                    {
                        // Each cure name is resolved and cloned. Names that resolve to an empty
                        // item are skipped, so curesList can be shorter than cureList.
                        ItemValue item = ItemClass.GetItem(cureList[i], false).Clone();
                        if (!item.IsEmpty())
                        {
                            ItemStack itemStack = new ItemStack(item, 1);
                            // The count stays 1 when HasItem reports the stack in the inventory,
                            // else it becomes 0; XUiC_BuffItemEntry renders a count of 0 or less
                            // with its not-enough format.
                            if (!base.xui.PlayerInventory.HasItem(itemStack))
                            {
                                itemStack.count = 0;
                            }

                            curesList.Add(itemStack);
                        }
                    }

                    // Causes are built the same way as cures, including the 1-or-0 count set by
                    // the inventory check.
                    List<string> causeList = ourMultiBuff.MultiBuffClass.Causes;
                    for (int i = 0; i < causeList.Count; i++)
                    {
                        ItemValue item = ItemClass.GetItem(causeList[i], false).Clone();
                        if (!item.IsEmpty())
                        {
                            ItemStack itemStack = new ItemStack(item, 1);
                            if (!base.xui.PlayerInventory.HasItem(itemStack))
                            {
                                itemStack.count = 0;
                            }

                            causesList.Add(itemStack);
                        }
                    }

                    // Loop over Overrides to find an active overriding buff.
                    this.overrideBuff = null;
                    // Overrides are checked in order against every buff on the player. The first
                    // MultiBuff whose class Id matches and whose IsOverriden is true is kept, and
                    // both loops stop. Example: with overrides [A, B] and the player holding A
                    // (not overridden) and B (overridden), overrideBuff becomes the B buff.
                    if (ourMultiBuff.MultiBuffClass.Descriptor.Overrides != null)
                    {
                        foreach (string overrideBuffClass in ourMultiBuff.MultiBuffClass.Descriptor.Overrides)
                        {
                            EntityPlayer thisEntity = base.xui.playerUI.entityPlayer;
                            for (int i = 0; i < thisEntity.Stats.Buffs.Count; i++)
                            {
                                MultiBuff thisBuff = thisEntity.Stats.Buffs[i] as MultiBuff;
                                if (thisBuff != null && thisBuff.MultiBuffClass.Id == overrideBuffClass)
                                {
                                    if (thisBuff.IsOverriden == true)
                                    {
                                        this.overrideBuff = thisEntity.Stats.Buffs[i];
                                        break;
                                    }
                                }
                            }
                            if (this.overrideBuff != null)
                            {
                                break;
                            }
                        }
                    }

                    if (this.buffItemList != null)
                    {
                        // The lists are handed to the item list, which lays them into its entries
                        // on its next Update.
                        this.buffItemList.SetItems(curesList, causesList);
                    }
                }
            }
        }

        // Force a refresh
        if (this.ActiveBuffEntry != null)
        {
            // Bindings are refreshed right away so they read the new notification, with the
            // current IsDirty flag passed through.
            this.RefreshBindings(this.IsDirty);
        }

        // Fall back to the stats window when there is no notification
        if (this.statsWindow != null)
        {
            // With no notification, the stats window replaces this one unless the item info window
            // is open. This return skips setting IsDirty.
            if (isValid == false)
            {
                if (!this.winItemInfoWindow.ViewComponent.IsVisible)
                {
                    this.statsWindow.ViewComponent.IsVisible = true;
                    return;
                }
            }
        }

        // Marks the window dirty so the next Update resolves any stats window still missing.
        this.IsDirty = true;
    }

    public void SetBuffInfo(XUiC_ActiveBuffEntry buff)
    {
        if (buff != null)
        {
            // The window is made visible only for a non-null entry. SetBuff then either fills it
            // or switches to the stats window.
            this.ViewComponent.IsVisible = true;
        }
        this.SetBuff(buff);
    }
}
