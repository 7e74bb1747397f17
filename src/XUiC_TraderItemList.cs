/*
 * Pages a list of item stacks into a fixed grid of XUiC_TraderItemEntry children and tracks a
 * single selected entry. Init collects the entries in child order and sets Length to rows times
 * columns. SetItems copies the stacks and fills each slot on the current page with its stack and
 * its trader slot index from a parallel list. It hooks press handling only to filled slots.
 * Pressing an entry selects it through SelectedEntry, which updates the shared info window and
 * CurrentItem. Opening and closing the list clear the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_TraderItemList : XUiController {
    private XUiC_TraderItemEntry selectedEntry;
    private List<ItemStack> items = new List<ItemStack>();
    private Color32 highlightColor = new Color32(222, 206, 163, byte.MaxValue);
    private int page;
    public int Length;
    private bool isFiltered;
    private XUiC_TextInput searchInput;
    private string searchText;
    private ItemStack currentItem;
    private XUiC_ItemInfoWindow infoWindow;
    private List<XUiC_TraderItemEntry> entries = new List<XUiC_TraderItemEntry>();

    public ItemStack CurrentItem {
        get {
            return currentItem;
        }
        private set {
            currentItem = value;
        }
    }

    public int Page {
        get {
            return page;
        }
        set {
            page = value;
        }
    }

    public XUiC_ItemInfoWindow InfoWindow {
        get {
            return infoWindow;
        }
        set {
            infoWindow = value;
        }
    }

    public XUiC_TraderItemEntry SelectedEntry {
        get {
            return selectedEntry;
        }
        // The old entry is deselected first so that at most one entry is marked selected; a null
        // value also empties the info window.
        set {
            if (selectedEntry != null)
                selectedEntry.Selected = false;
            selectedEntry = value;
            if (selectedEntry != null) {
                selectedEntry.Selected = true;
                InfoWindow.ViewComponent.IsVisible = true;
                InfoWindow.SetItemStack(selectedEntry);
                CurrentItem = selectedEntry.Item;
            } else {
                InfoWindow.SetItemStack((XUiC_TraderItemEntry)null);
                CurrentItem = null;
            }
        }
    }

    public override void Init() {
        base.Init();
        for (var index = 0; index < children.Count; ++index) {
            XUiController child = children[index];
            if (child is XUiC_TraderItemEntry)
                entries.Add((XUiC_TraderItemEntry)child);
        }
        // Length stays 0 when the view is not a grid, so SetItems then has no slots to fill.
        if (ViewComponent is XUiV_Grid xuiVGrid)
            Length = xuiVGrid.Rows * xuiVGrid.Columns;
        InfoWindow = xui.GetChildByType<XUiC_ItemInfoWindow>();
    }

    private void OnPressEntry(XUiController sender, EventArgs e) {
        var entry = sender as XUiC_TraderItemEntry;
        if (entry == null)
            return;
        SelectedEntry = entry;
        // Holding either Shift key while selecting also sets the buy/sell counter to its maximum.
        if (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))
            return;
        entry.InfoWindow.BuySellCounter.SetToMaxCount();
    }

    public override void OnOpen() {
        if (ViewComponent != null && !ViewComponent.IsVisible)
            ViewComponent.IsVisible = true;
        ClearSelection();
        IsDirty = true;
    }

    public override void OnClose() {
        if (ViewComponent != null && ViewComponent.IsVisible)
            ViewComponent.IsVisible = false;
        SelectedEntry = null;
    }

    public void ClearSelection() {
        SelectedEntry = null;
    }

    public void SetItems(ItemStack[] stackList, List<int> indexList) {
        if (stackList == null)
            return;
        items.Clear();
        items.AddRange(stackList);
        var childByType = xui.GetChildByType<XUiC_ItemInfoWindow>();
        for (var index = 0; index < Length; ++index) {
            // Slots map to items by page: with Length 20 and page 2, slot 3 shows item 43.
            var itemIndex = index + Length * page;
            // Removing the handler before adding it keeps each entry to one OnPressEntry
            // subscription across repeated calls, and empty slots stay unsubscribed.
            entries[index].OnPress -= OnPressEntry;
            entries[index].InfoWindow = childByType;
            if (itemIndex < items.Count) {
                // indexList must have an entry for every index used here, so it must be at least
                // as long as stackList.
                entries[index].SlotIndex = indexList[itemIndex];
                entries[index].Item = stackList[itemIndex];
                entries[index].OnPress += OnPressEntry;
                entries[index].ViewComponent.SoundPlayOnClick = true;
            } else {
                entries[index].Item = null;
                entries[index].ViewComponent.SoundPlayOnClick = false;
            }
        }
        // The selection is kept only while its entry still shows the same stack as CurrentItem;
        // otherwise it is cleared.
        if (SelectedEntry == null || SelectedEntry.Item == CurrentItem)
            return;
        ClearSelection();
    }
}
