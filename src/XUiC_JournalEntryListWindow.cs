/// <summary>
/// Drives the journal list. It filters the player's journal by the search text, sorts the result
/// newest first by TimeStamp, and hands it to the child XUiC_JournalEntryList. IsDirty is set by
/// search edits, by quest accept or remove events and by opening the window, and the rebuild
/// happens in the next Update. The window keeps its own page index and label in step with the
/// list's Page. Paging comes from the buttons, from scrolling over a row, and from gamepad input
/// through XUi.HandlePaging.
/// </summary>
public class XUiC_JournalEntryListWindow : XUiController {
    private EntityPlayerLocal player;
    private XUiV_Label pageNumberLabel;
    private XUiC_JournalEntryList entryList;
    private int page;
    private int pageLength;
    private XUiC_TextInput searchInput;
    private System.Action pageDownAction;
    private System.Action pageUpAction;
    private System.Collections.Generic.List<JournalEntry> currentItems;
    private string filterText = string.Empty;
    public XUiC_JournalEntryListWindow() {
    }
    public event XUiEvent_PageNumberChangedEventHandler PageNumberChanged;
    public int Page {
        get {
            return page;
        }
        set {
            page = value;
            // The label is one-based while page is zero-based, so page 0 shows "1".
            pageNumberLabel.Text = (page + 1).ToString();
            if (PageNumberChanged != null) {
                PageNumberChanged(page);
            }
        }
    }
    public override void Init() {
        base.Init();
        entryList = this.GetChildByType<XUiC_JournalEntryList>();
        entryList.JournalEntryListWindow = this;
        searchInput = (XUiC_TextInput)windowGroup.Controller.GetChildById(A.US.ZZ(270940));
        if (searchInput != null) {
            searchInput.OnChangeHandler += new XUiEvent_InputOnChangedEventHandler(OnSearchInputChanged);
            searchInput.Text = string.Empty;
        }
        XUiController pageUpButton = GetChildById(A.US.ZZ(264382));
        pageUpButton.OnPress += new XUiEvent_OnPressEventHandler(OnPressPageUp);
        XUiController pageDownButton = GetChildById(A.US.ZZ(264395));
        pageDownButton.OnPress += new XUiEvent_OnPressEventHandler(OnPressPageDown);
        // Built once here and reused by every Update call to XUi.HandlePaging.
        pageDownAction = new System.Action(HandlePageDown);
        pageUpAction = new System.Action(HandlePageUp);
        pageNumberLabel = (XUiV_Label)GetChildById(A.US.ZZ(264412)).ViewComponent;
        // The page size is taken from the child list's row count, which the list sets in its own
        // Init.
        pageLength = entryList.Length;
    }
    private void OnSearchInputChanged(XUiController sender, string text) {
        // A new search restarts at the first page in both the window and the list before the next
        // rebuild.
        Page = 0;
        filterText = text;
        entryList.Page = 0;
        IsDirty = true;
    }
    private void OnPressPageDown(XUiController sender, System.EventArgs e) {
        HandlePageDown();
    }
    private void OnPressPageUp(XUiController sender, System.EventArgs e) {
        HandlePageUp();
    }
    public void HandlePageDown() {
        if (page > 0) {
            Page = Page - 1;
            entryList.Page = page;
        }
    }
    public void HandlePageUp() {
        // The page advances only when the next page would hold at least one item. For example,
        // with 8 rows and 17 items, page 1 can advance because 16 < 17, but page 2 cannot because
        // 24 ≥ 17. currentItems is filled by Update, so at least one rebuild must come first.
        if ((page + 1) * pageLength < currentItems.Count) {
            Page += 1;
            entryList.Page = page;
        }
    }
    public override void Update(float _dt) {
        base.Update(_dt);
        if (IsDirty) {
            // Filtering and sorting produce a new list, which the child list stores and pages
            // through.
            System.Collections.Generic.IEnumerable<JournalEntry> filtered = UniLinq.Enumerable.Where<JournalEntry>(player.PlayerJournal.List, new System.Func<JournalEntry, bool>(MatchesFilter));
            currentItems = UniLinq.Enumerable.ToList<JournalEntry>(UniLinq.Enumerable.OrderByDescending<JournalEntry, ulong>(filtered, new System.Func<JournalEntry, ulong>(GetTimeStamp)));
            entryList.SetJournalEntryList(currentItems);
            IsDirty = false;
        }
        if (ViewComponent.IsVisible) {
            XUi.HandlePaging(xui, pageUpAction, pageDownAction);
        }
    }
    public override void OnOpen() {
        base.OnOpen();
        player = xui.playerUI.entityPlayer;
        player.QuestJournal.QuestAccepted += new QuestJournal_QuestEvent(OnQuestAccepted);
        player.QuestJournal.QuestRemoved += new QuestJournal_QuestEvent(OnQuestRemoved);
        IsDirty = true;
    }
    public override void OnClose() {
        base.OnClose();
        player.QuestJournal.QuestAccepted -= new QuestJournal_QuestEvent(OnQuestAccepted);
        player.QuestJournal.QuestRemoved -= new QuestJournal_QuestEvent(OnQuestRemoved);
    }
    private void OnQuestAccepted(Quest quest) {
        IsDirty = true;
    }
    private void OnQuestRemoved(Quest quest) {
        IsDirty = true;
        // When the removed quest is the same object the tracker points to, the tracker is cleared
        // as well.
        if ((object)quest == (object)xui.QuestTracker.TrackedQuest) {
            xui.QuestTracker.TrackedQuest = null;
        }
    }
    private bool MatchesFilter(JournalEntry journalEntry) {
        // An empty filter matches everything. Otherwise a title must begin with the text, using
        // StartsWith's default culture-sensitive, case-sensitive comparison.
        return filterText == string.Empty || journalEntry.Title.StartsWith(filterText);
    }
    private static ulong GetTimeStamp(JournalEntry journalEntry) {
        return journalEntry.TimeStamp;
    }
}
