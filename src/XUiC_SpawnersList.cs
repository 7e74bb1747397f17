/*
 * Lists game stage group names with a search filter. Init copies each key of GameStageGroup.groups
 * into a name list sorted by string comparison, then shows all of them. Typing search text narrows
 * the shown entries to names containing it, ignoring case, and clearing the text shows all names
 * again. Each change marks the list dirty so the base list redraws.
 */
using System;
using System.Collections.Generic;

public class XUiC_SpawnersList : XUiC_List
{
    public class SpawnerEntry : XUiListEntry
    {
        public SpawnerEntry(string _name)
        {
            this.name = _name;
        }

        public readonly string name;
    }

    /// <summary>
    /// Holds every name; listEntries holds only those currently shown.
    /// </summary>
    private List<XUiC_SpawnersList.SpawnerEntry> _SpawnerEntries = new List<XUiC_SpawnersList.SpawnerEntry>();

    public XUiC_SpawnersList()
    {
    }

    public override void Init()
    {
        base.Init();
        this.buildSpawnerEntryList();
        this.fillList();
    }

    protected override void OnSearchInputChanged(XUiController _sender, string _text)
    {
        base.OnSearchInputChanged(_sender, _text);
        if (_text.Length > 0)
        {
            this.listEntries.Clear();
            int i = 0;
            while (i < this._SpawnerEntries.Count)
            {
                // The match is an ordinal substring test that ignores case, so typing "zom"
                // matches "Zombies".
                if (this._SpawnerEntries[i].name.IndexOf(_text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    this.listEntries.Add(this._SpawnerEntries[i]);
                }
                i++;
            }
        }
        else
        {
            this.fillList();
        }
        // Marks the list dirty after filtering so the base list redraws the filtered entries.
        base.IsDirty = true;
    }

    private void fillList()
    {
        this.listEntries.Clear();
        for (int i = 0; i < this._SpawnerEntries.Count; i++)
        {
            this.listEntries.Add(this._SpawnerEntries[i]);
        }
        base.IsDirty = true;
    }

    private void buildSpawnerEntryList()
    {
        this._SpawnerEntries.Clear();
        // Only the group keys are read; the group objects themselves are not used.
        var List = GameStageGroup.groups;
        foreach(var s in List)
        {
            var Name = s.Key;
            this._SpawnerEntries.Add(new XUiC_SpawnersList.SpawnerEntry(Name));
        }
        // CompareTo uses culture-sensitive ordering, which can differ from the ordinal search
        // match.
        this._SpawnerEntries.Sort((XUiC_SpawnersList.SpawnerEntry _a, XUiC_SpawnersList.SpawnerEntry _b) => _a.name.CompareTo(_b.name));
    }

    protected override void OnSelectionChanged(XUiC_ListEntry _previousEntry, XUiC_ListEntry _newEntry)
    {
        base.OnSelectionChanged(_previousEntry, _newEntry);
    }
}
