using System.Collections.Generic;

/// <summary>
/// A list of entries shown in its rows (the XUiC_ListEntry controllers below it), a page at a
/// time: the page that holds the selected entry. The subclasses fill listEntries, filtered by the
/// text of the list's search box, and mark the list dirty; a selection tells the listeners of
/// SelectionChanged.
/// </summary>
public class XUiC_List : XUiController
{
	protected XUiC_ListEntry[] listEntryControllers = new XUiC_ListEntry[0];

	protected List<XUiListEntry> listEntries = new List<XUiListEntry>();

	protected XUiC_TextInput searchBox;

	private int selectedEntryIndex = -1;

	private int page;

	public event XUiEvent_ListSelectionChangedEventHandler SelectionChanged;

	/// <summary>The index of the selected entry, -1 for none; an index past the entries leaves the selection as it is.</summary>
	public int SelectedEntryIndex
	{
		get
		{
			return this.selectedEntryIndex;
		}
		set
		{
			if (value < -1 || value >= this.listEntries.Count || value == this.selectedEntryIndex)
			{
				return;
			}
			XUiC_ListEntry previous = this.SelectedEntry;
			this.selectedEntryIndex = value;
			if (value >= 0 && this.listEntryControllers.Length > 0)
			{
				this.page = value / this.listEntryControllers.Length;
			}
			this.ShowEntries();
			this.OnSelectionChanged(previous, this.SelectedEntry);
		}
	}

	/// <summary>The row that shows the selected entry, or null.</summary>
	public XUiC_ListEntry SelectedEntry
	{
		get
		{
			int row = this.selectedEntryIndex - this.page * this.listEntryControllers.Length;
			return this.selectedEntryIndex >= 0 && row >= 0 && row < this.listEntryControllers.Length ? this.listEntryControllers[row] : null;
		}
	}

	public override void Init()
	{
		base.Init();
		this.listEntryControllers = this.GetChildrenByType<XUiC_ListEntry>();
		for (int i = 0; i < this.listEntryControllers.Length; i++)
		{
			this.listEntryControllers[i].List = this;
		}
		this.searchBox = this.GetChildByType<XUiC_TextInput>();
		if (this.searchBox != null)
		{
			this.searchBox.OnChangeHandler += this.OnSearchInputChanged;
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		if (this.IsDirty)
		{
			this.IsDirty = false;
			this.ShowEntries();
		}
	}

	public int IndexOf(XUiListEntry _entry)
	{
		return this.listEntries.IndexOf(_entry);
	}

	/// <summary>A new search shows other entries: the selection is cleared and the first page shown.</summary>
	protected virtual void OnSearchInputChanged(XUiController _sender, string _text)
	{
		this.page = 0;
		this.SelectedEntryIndex = -1;
	}

	protected virtual void OnSelectionChanged(XUiC_ListEntry _previousEntry, XUiC_ListEntry _newEntry)
	{
		if (this.SelectionChanged != null)
		{
			this.SelectionChanged(_previousEntry, _newEntry);
		}
	}

	private void ShowEntries()
	{
		if (this.selectedEntryIndex >= this.listEntries.Count)
		{
			this.selectedEntryIndex = -1;
		}
		for (int i = 0; i < this.listEntryControllers.Length; i++)
		{
			int index = this.page * this.listEntryControllers.Length + i;
			this.listEntryControllers[i].SetEntry(index < this.listEntries.Count ? this.listEntries[index] : null);
			// Again once the row's subclass has taken its own copy of the entry.
			this.listEntryControllers[i].RefreshBindings(true);
			this.listEntryControllers[i].Selected = index == this.selectedEntryIndex;
		}
	}
}
