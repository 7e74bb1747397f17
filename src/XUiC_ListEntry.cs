using UnityEngine;

/// <summary>
/// A row of a list: it shows one of the list's entries. A press selects the row's entry in its
/// list, and a second press within the double-click time tells the listeners of OnDoubleClick.
/// </summary>
public class XUiC_ListEntry : XUiC_SelectableEntry
{
	private const float DoubleClickTime = 0.25f;

	private XUiListEntry entry;

	private float lastPressTime = float.MinValue;

	public XUiC_List List;

	public event XUiEvent_OnPressEventHandler OnDoubleClick;

	public virtual void SetEntry(XUiListEntry _data)
	{
		this.entry = _data;
		this.RefreshBindings(true);
	}

	public XUiListEntry GetEntry()
	{
		return this.entry;
	}

	protected override void OnPressed(int _mouseButton)
	{
		if (this.entry == null)
		{
			return;
		}
		float now = Time.realtimeSinceStartup;
		bool doubleClick = now - this.lastPressTime < XUiC_ListEntry.DoubleClickTime;
		this.lastPressTime = doubleClick ? float.MinValue : now;
		this.List.SelectedEntryIndex = this.List.IndexOf(this.entry);
		if (doubleClick && this.OnDoubleClick != null)
		{
			this.OnDoubleClick(this, new OnPressEventArgs(_mouseButton));
		}
	}
}
