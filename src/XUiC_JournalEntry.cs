/// <summary>
/// Renders one row of the journal list. It holds a JournalEntry and serves the entry's fields and
/// the row colours to UI bindings through GetBindingValue. Assigning Entry or calling Refresh sets
/// IsDirty, and the next Update turns that into a refresh with true; a hover change refreshes the
/// bindings straight away. Row colours come from XML attributes read by ParseAttribute, and
/// Selected and IsHovered decide which colour a binding returns. The owning list sets Selected and
/// JournalUIHandler, and Tracked is only stored here.
/// </summary>
public class XUiC_JournalEntry : XUiController {
    private string enabledColor;
    private string disabledColor;
    private string rowColor;
    private string hoverColor;
    public bool Selected;
    public bool IsHovered;
    private JournalEntry entry;
    private XUiC_JournalWindowGroup journalUIHandler;
    private bool tracked;
    /// <summary>
    /// Shared by all rows and built lazily on the first lookup, this maps each binding field name
    /// to its case index in GetBindingValue.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> bindingFieldIndices;
    private static System.Collections.Generic.Dictionary<string, int> attributeIndices;
    public XUiC_JournalEntry() {
    }
    private static string tipKeyword = string.Empty;
    public JournalEntry Entry {
        get {
            return entry;
        }
        set {
            entry = value;
            // The next Update reads this flag and calls RefreshBindings with true.
            IsDirty = true;
        }
    }
    public static string TipKeyword {
        get {
            // The localised text is cached in the static field after the first lookup; an empty
            // result is not kept, so the lookup repeats on every read until it returns text.
            if (string.IsNullOrEmpty(tipKeyword)) {
                tipKeyword = Localization.Get(A.US.ZZ(274735), Localization.QuestPrefix);
            }
            return tipKeyword;
        }
    }
    public XUiC_JournalWindowGroup JournalUIHandler {
        get {
            return journalUIHandler;
        }
        set {
            journalUIHandler = value;
        }
    }
    public bool Tracked {
        get {
            return tracked;
        }
        set {
            tracked = value;
        }
    }
    public override bool GetBindingValue(ref string value, BindingItem binding) {
        // Once a field name matches, the method returns true even when there is no entry; a null
        // or unknown field name returns false.
        bool hasEntry = entry != null;
        string fieldName = binding.FieldName;
        if (fieldName != null) {
            System.Collections.Generic.Dictionary<string, int> indices;
            if (bindingFieldIndices == null) {
                indices = new System.Collections.Generic.Dictionary<string, int>(7);
                indices.Add(A.US.ZZ(274758), 0);
                indices.Add(A.US.ZZ(274779), 1);
                indices.Add(A.US.ZZ(274812), 2);
                indices.Add(A.US.ZZ(274552), 3);
                indices.Add(A.US.ZZ(274831), 4);
                indices.Add(A.US.ZZ(274860), 5);
                indices.Add(A.US.ZZ(274887), 6);
                bindingFieldIndices = indices;
            }
            int index;
            if (bindingFieldIndices.TryGetValue(fieldName, out index)) {
                switch (index) {
                case 0:
                    // With no entry, the text fields resolve to empty so a blank row shows
                    // nothing.
                    value = !hasEntry ? string.Empty : entry.Title;
                    return true;
                case 1:
                    value = !hasEntry ? string.Empty : entry.Description;
                    return true;
                case 2:
                    value = string.Empty;
                    if (hasEntry) {
                        value = A.US.ZZ(221749);
                    }
                    return true;
                case 3:
                    value = A.US.ZZ(264053);
                    if (hasEntry) {
                        value = enabledColor;
                    }
                    return true;
                case 4:
                    value = A.US.ZZ(264053);
                    if (hasEntry) {
                        value = enabledColor;
                    }
                    return true;
                case 5:
                    // Selection takes precedence over hover: a selected row gets the fixed colour,
                    // otherwise a hovered row gets hoverColor and any other row gets rowColor.
                    value = !Selected ? !IsHovered ? rowColor : hoverColor : A.US.ZZ(264053);
                    return true;
                case 6:
                    value = !Selected ? A.US.ZZ(263913) : A.US.ZZ(263934);
                    return true;
                }
            }
        }
        return false;
    }
    public override void Init() {
        base.Init();
        IsDirty = true;
    }
    protected override void OnHovered(OnHoverEventArgs _e) {
        base.OnHovered(_e);
        // A row with no entry never enters the hovered state, so it gets no hover colour and no
        // sound.
        if (Entry == null) {
            IsHovered = false;
            return;
        }
        // Acting only on a change keeps repeated hover events from refreshing the row and
        // replaying the sound each time.
        if (IsHovered != _e.IsOver) {
            IsHovered = _e.IsOver;
            RefreshBindings(false);
            if (_e.IsOver) {
                Audio.Manager.PlayInsidePlayerHead(A.US.ZZ(263971), 0ul);
            }
        }
    }
    public override void Update(float _dt) {
        // IsDirty is read before it is cleared, so a change made since the last frame produces one
        // refresh with true, and later frames pass false.
        RefreshBindings(IsDirty);
        IsDirty = false;
        base.Update(_dt);
        if (IsHovered) {
            // If the UI camera no longer reports this row's game object as hovered, a leave event
            // is raised here so the hover state and colour are cleared without a normal hover-out.
            if (xui.playerUI.uiCamera.hoveredObject != ViewComponent.UiTransform.gameObject) {
                OnHovered(new OnHoverEventArgs(false));
            }
        }
    }
    public void Refresh() {
        IsDirty = true;
    }
    public override bool ParseAttribute(string name, string value, XUiController _parent) {
        string attributeName = name;
        if (attributeName != null) {
            System.Collections.Generic.Dictionary<string, int> indices;
            if (attributeIndices == null) {
                indices = new System.Collections.Generic.Dictionary<string, int>(4);
                indices.Add(A.US.ZZ(274916), 0);
                indices.Add(A.US.ZZ(274943), 1);
                indices.Add(A.US.ZZ(274972), 2);
                indices.Add(A.US.ZZ(274991), 3);
                attributeIndices = indices;
            }
            int index;
            // A matched colour attribute is stored and consumed here; any other attribute goes to
            // the base parser.
            if (attributeIndices.TryGetValue(attributeName, out index)) {
                switch (index) {
                case 0:
                    enabledColor = value;
                    return true;
                case 1:
                    disabledColor = value;
                    return true;
                case 2:
                    rowColor = value;
                    return true;
                case 3:
                    hoverColor = value;
                    return true;
                }
            }
        }
        return base.ParseAttribute(name, value, _parent);
    }
}
