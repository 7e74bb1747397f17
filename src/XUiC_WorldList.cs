/*
 * Keeps a sorted master list of world folder names and a filtered view of it in listEntries, which
 * the base list displays. Opening clears the search, rescans the folder and shows every entry.
 * Typing narrows the view by case-insensitive substring, and each change marks the list dirty.
 * Double clicks on the row controllers are passed on through OnEntryDoubleClicked.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Lists the folder names found under the Worlds game directory, where the worlds are made and
/// loaded from, and filters them with the search box.
/// </summary>
public class XUiC_WorldList : XUiC_List
{
	public class WorldListEntry : XUiListEntry
	{
		public readonly string name;

		public WorldListEntry(string _name)
		{
			this.name = _name;
		}
	}

	private List<XUiC_WorldList.WorldListEntry> worldEntryList = new List<XUiC_WorldList.WorldListEntry>();

	public event XUiEvent_OnPressEventHandler OnEntryDoubleClicked;

	public override void Init()
	{
		base.Init();
		// Each row controller from the base Init sends its double click to
		// entryControllers_OnDoubleClick.
		for (int i = 0; i < this.listEntryControllers.Length; i++)
		{
			this.listEntryControllers[i].OnDoubleClick += new XUiEvent_OnPressEventHandler(this.entryControllers_OnDoubleClick);
		}
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.searchBox.Text = string.Empty;
		this.UpdateEntries();
		this.ListAllEntries();
	}

	protected override void OnSearchInputChanged(XUiController _sender, string _text)
	{
		base.OnSearchInputChanged(_sender, _text);
		// An empty query restores the full list. Otherwise "lp" keeps both "Alpha" and "HELP",
		// because case is ignored.
		if (_text.Length > 0)
		{
			this.listEntries.Clear();
			for (int i = 0; i < this.worldEntryList.Count; i++)
			{
				if (this.worldEntryList[i].name.IndexOf(_text, StringComparison.OrdinalIgnoreCase) >= 0)
				{
					this.listEntries.Add(this.worldEntryList[i]);
				}
			}
		}
		else
		{
			this.ListAllEntries();
		}
		base.IsDirty = true;
	}

	private void ListAllEntries()
	{
		this.listEntries.Clear();
		for (int i = 0; i < this.worldEntryList.Count; i++)
		{
			this.listEntries.Add(this.worldEntryList[i]);
		}
		base.IsDirty = true;
	}

	private void UpdateEntries()
	{
		this.worldEntryList.Clear();
		// If the folder is missing, the master list stays empty. Only the last path segment of
		// each subfolder is kept, and the list is sorted with string.CompareTo, which compares by
		// culture.
		string gameDir = Utils.GetGameDir("Worlds");
		if (Directory.Exists(gameDir))
		{
			string[] directories = Directory.GetDirectories(gameDir);
			for (int i = 0; i < directories.Length; i++)
			{
				this.worldEntryList.Add(new XUiC_WorldList.WorldListEntry(Path.GetFileName(directories[i])));
			}
			this.worldEntryList.Sort((XUiC_WorldList.WorldListEntry a, XUiC_WorldList.WorldListEntry b) => a.name.CompareTo(b.name));
		}
	}

	public bool SelectByName(string _name)
	{
		bool flag;
		// Searches the filtered view, so a name hidden by the current search is not found, and the
		// index it sets is a position in that view. A null or empty name returns false.
		if (!string.IsNullOrEmpty(_name))
		{
			int num = 0;
			while (num < this.listEntries.Count)
			{
				if (!(this.listEntries[num] as XUiC_WorldList.WorldListEntry).name.Equals(_name, StringComparison.OrdinalIgnoreCase))
				{
					num++;
				}
				else
				{
					this.SelectedEntryIndex = num;
					return true;
				}
			}
			flag = false;
		}
		else
		{
			flag = false;
		}
		return flag;
	}

	private void entryControllers_OnDoubleClick(XUiController _sender, OnPressEventArgs _e)
	{
		if (this.OnEntryDoubleClicked != null)
		{
			this.OnEntryDoubleClicked(_sender, _e);
		}
	}
}
