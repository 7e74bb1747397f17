/// <summary>
/// Maps one page of a journal entry list onto a fixed set of child row controllers. Init gathers
/// the rows, and their count becomes the page size. SetJournalEntryList or a Page change sets
/// pageDirty, and the next Update fills each row with entry i + Length × page or blanks it, then
/// rewires the press handlers. Pressing a row selects it and sends it to the window group's
/// description panel, and scrolling over a row asks the owning list window to change page. The
/// first row is selected automatically after the list is replaced or the window reopens.
/// </summary>
public class XUiC_JournalEntryList : XUiController {
    private EntityPlayerLocal player;
    private int page;
    private bool pageDirty;
    private XUiC_JournalEntry selectedEntry;
    public XUiC_JournalEntryListWindow JournalEntryListWindow;
    private int length;
    private System.Collections.Generic.List<XUiC_JournalEntry> entryControllers = new System.Collections.Generic.List<XUiC_JournalEntry>();
    /// <summary>
    /// Set on open and on each new list so that the next page fill selects the first row; it is
    /// cleared afterwards so that paging does not move the selection.
    /// </summary>
    public bool setFirstEntry = true;
    private System.Collections.Generic.List<JournalEntry> journalEntries = new System.Collections.Generic.List<JournalEntry>();
    public XUiC_JournalEntryList() {
    }
    public int Length {
        get {
            return length;
        }
        private set {
            length = value;
        }
    }
    public int Page {
        get {
            return page;
        }
        set {
            page = value;
            pageDirty = true;
        }
    }
    public XUiC_JournalEntry SelectedEntry {
        get {
            return selectedEntry;
        }
        set {
            // Only one row carries Selected at a time, because the old row is cleared before the
            // new row is set.
            if (selectedEntry != null) {
                selectedEntry.Selected = false;
            }
            selectedEntry = value;
            if (selectedEntry != null) {
                selectedEntry.Selected = true;
            }
        }
    }
    private void SelectFirstEntry() {
        // Index 0 is read directly, so at least one row is required. An empty first row means the
        // page has no entries, so the selection is cleared and the description panel receives
        // null.
        if (entryControllers[0].Entry != null) {
            SelectedEntry = entryControllers[0];
        } else {
            SelectedEntry = null;
        }
        XUiC_JournalWindowGroup windowGroupController = (XUiC_JournalWindowGroup)WindowGroup.Controller;
        windowGroupController.SetEntry(selectedEntry);
    }
    public override void Init() {
        base.Init();
        XUiC_JournalWindowGroup windowGroupController = (XUiC_JournalWindowGroup)WindowGroup.Controller;
        int i = 0;
        while (i < children.Count) {
            XUiC_JournalEntry entryController = children[i] as XUiC_JournalEntry;
            if (entryController != null) {
                entryController.JournalUIHandler = windowGroupController;
                entryController.OnScroll += new XUiEvent_OnScrollEventHandler(OnScrollEntry);
                entryControllers.Add(entryController);
            }
            i++;
        }
        // The row count doubles as the page size, both here in Update and in the list window's
        // paging.
        Length = entryControllers.Count;
    }
    public override void Update(float _dt) {
        base.Update(_dt);
        if (pageDirty) {
            int i = 0;
            while (i < entryControllers.Count) {
                // For example, with 8 rows on page 2, row 3 shows journalEntries[3 + 8 × 2], which
                // is journalEntries[19].
                int entryIndex = i + Length * page;
                XUiC_JournalEntry entryController = entryControllers[i];
                if (entryController != null) {
                    // Removing the handler before it may be added again leaves each row with at
                    // most one subscription across repeated page fills, and rows without an entry
                    // do not call OnPressEntry.
                    entryController.OnPress -= new XUiEvent_OnPressEventHandler(OnPressEntry);
                    entryController.Selected = false;
                    if (entryIndex < journalEntries.Count) {
                        entryController.Entry = journalEntries[entryIndex];
                        entryController.OnPress += new XUiEvent_OnPressEventHandler(OnPressEntry);
                        entryController.ViewComponent.SoundPlayOnClick = true;
                    } else {
                        entryController.Entry = null;
                        entryController.ViewComponent.SoundPlayOnClick = false;
                    }
                }
                i++;
            }
            if (setFirstEntry) {
                SelectFirstEntry();
                setFirstEntry = false;
            }
            // The paging callouts are enabled only when there are more entries than fit on one
            // page.
            xui.calloutWindow.SetCalloutsEnabled(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging, (Length < journalEntries.Count));
            pageDirty = false;
        }
    }
    private void OnPressEntry(XUiController sender, System.EventArgs e) {
        XUiC_JournalEntry entryController = sender as XUiC_JournalEntry;
        if (entryController != null) {
            SelectedEntry = entryController;
            SelectedEntry.JournalUIHandler.SetEntry(SelectedEntry);
        }
    }
    private void OnScrollEntry(XUiController sender, OnScrollEventArgs e) {
        // A positive scroll delta calls HandlePageDown, which lowers the page index; any other
        // delta calls HandlePageUp.
        if (e.Delta > 0f) {
            JournalEntryListWindow.HandlePageDown();
        } else {
            JournalEntryListWindow.HandlePageUp();
        }
    }
    public void SetJournalEntryList(System.Collections.Generic.List<JournalEntry> newJournalEntryList) {
        journalEntries = newJournalEntryList;
        setFirstEntry = true;
        pageDirty = true;
    }
    public override void OnOpen() {
        base.OnOpen();
        setFirstEntry = true;
        player = xui.playerUI.entityPlayer;
        xui.calloutWindow.ClearCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
        xui.calloutWindow.AddCallout(GUI_2.UIUtils.ButtonIcon.RightStickLeftRight, A.US.ZZ(264433), XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
    }
    public override void OnClose() {
        base.OnClose();
        xui.calloutWindow.DisableCallouts(XUiC_GamepadCalloutWindow.CalloutType.MenuPaging);
    }
}
