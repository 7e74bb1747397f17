/// <summary>
/// Shows the details of the selected journal entry: its title, its description, an empty flag and a
/// formatted day, hour and minute stamp, all served through GetBindingValue. The window group
/// passes a row controller to SetJournal, which copies that row's Entry into CurrentJournalEntry.
/// Assigning that property refreshes the bindings at once, so the panel follows the selection
/// without waiting for an Update.
/// </summary>
public class XUiC_JournalEntryDescriptionWindow : XUiController {
    private XUiC_JournalEntry journalEntryController;
    private string localizedLabel;
    private JournalEntry currentJournalEntry;
    private static System.Collections.Generic.Dictionary<string, int> bindingFieldIndices;
    public XUiC_JournalEntryDescriptionWindow() {
    }
    public JournalEntry CurrentJournalEntry {
        get {
            return currentJournalEntry;
        }
        set {
            currentJournalEntry = value;
            RefreshBindings(true);
        }
    }
    public override void Init() {
        base.Init();
        localizedLabel = Localization.Get(A.US.ZZ(275014), string.Empty);
    }
    public override void OnOpen() {
        base.OnOpen();
        RefreshBindings(false);
    }
    public override bool GetBindingValue(ref string value, BindingItem binding) {
        ulong worldTime;
        int days, hours, minutes;
        string fieldName = binding.FieldName;
        if (fieldName != null) {
            System.Collections.Generic.Dictionary<string, int> indices;
            if (bindingFieldIndices == null) {
                indices = new System.Collections.Generic.Dictionary<string, int>(4);
                indices.Add(A.US.ZZ(274758), 0);
                indices.Add(A.US.ZZ(274779), 1);
                indices.Add(A.US.ZZ(275053), 2);
                indices.Add(A.US.ZZ(275072), 3);
                bindingFieldIndices = indices;
            }
            int index;
            if (bindingFieldIndices.TryGetValue(fieldName, out index)) {
                switch (index) {
                case 0:
                    value = currentJournalEntry == null ? string.Empty : currentJournalEntry.Title;
                    return true;
                case 1:
                    value = currentJournalEntry == null ? string.Empty : currentJournalEntry.Description;
                    return true;
                case 2:
                    // The bool's text form is used, so this binding is "True" when no entry is
                    // shown and "False" otherwise.
                    value = (currentJournalEntry == null).ToString();
                    return true;
                case 3:
                    value = string.Empty;
                    // A zero TimeStamp counts as having no time, which leaves the binding empty.
                    if (currentJournalEntry != null && currentJournalEntry.TimeStamp > 0ul) {
                        worldTime = currentJournalEntry.TimeStamp;
                        // Days, hours and minutes are each derived from the same world time by the
                        // GameUtils helpers, then formatted together with a localised label.
                        days = GameUtils.WorldTimeToDays(worldTime);
                        hours = GameUtils.WorldTimeToHours(worldTime);
                        minutes = GameUtils.WorldTimeToMinutes(worldTime);
                        value = string.Format(A.US.ZZ(275091), new object[]{Localization.Get(A.US.ZZ(269714), string.Empty), days, hours, minutes});
                    }
                    return true;
                }
            }
        }
        return false;
    }
    public void SetJournal(XUiC_JournalEntry journalEntry) {
        journalEntryController = journalEntry;
        // A null controller clears the panel. Only the row's Entry at this moment is shown, so a
        // later change to that row's Entry appears only when SetJournal runs again.
        if (journalEntryController != null) {
            CurrentJournalEntry = journalEntryController.Entry;
        } else {
            CurrentJournalEntry = null;
        }
    }
}
