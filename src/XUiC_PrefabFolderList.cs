/*
 * Lists the prefab folders once, at Init. populateList reads the subdirectories of a folder under
 * the game directory, sorts them by name and puts an entry for that base folder first. listEntries
 * holds what is shown, and the search box filters it from allEntries by a case-insensitive
 * substring of the name; empty search text shows every folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class XUiC_PrefabFolderList : XUiC_List
{
    public class PrefabFolderEntry : XUiListEntry
    {
        public readonly string name;

        public readonly string absolutePath;

        public PrefabFolderEntry(string _name, string _absolutePath)
        {
            name = _name;
            absolutePath = _absolutePath;
        }
    }

    private List<PrefabFolderEntry> allEntries = new List<PrefabFolderEntry>();

    public override void Init()
    {
        base.Init();
        populateList();
        toggleSearchOff();
    }

    protected override void OnSearchInputChanged(XUiController _sender, string _text)
    {
        base.OnSearchInputChanged(_sender, _text);
        if (_text.Length > 0)
        {
            listEntries.Clear();
            for (int i = 0; i < allEntries.Count; i++)
            {
                if (allEntries[i].name.IndexOf(_text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    listEntries.Add(allEntries[i]);
                }
            }
        }
        else
        {
            toggleSearchOff();
        }
        IsDirty = true;
    }

    private void toggleSearchOff()
    {
        listEntries.Clear();
        int i = 0;
        while (i < allEntries.Count)
        {
            listEntries.Add(allEntries[i]);
            i++;
        }
        IsDirty = true;
    }

    private void populateList()
    {
        allEntries.Clear();
        // gameDir is both the folder whose subdirectories are read and the path of the first
        // entry.
        string gameDir = Utils.GetGameDir(A.US.ZZ(157256));
        string[] directories = System.IO.Directory.GetDirectories(gameDir);
        for (int i = 0; i < directories.Length; i++)
        {
            allEntries.Add(new PrefabFolderEntry(System.IO.Path.GetFileName(directories[i]), directories[i]));
        }
        allEntries.Sort(CompareEntries);
        // Inserted after sorting so the base folder comes first, whatever its label.
        allEntries.Insert(0, new PrefabFolderEntry(A.US.ZZ(282145), gameDir));
    }

    protected override void OnSelectionChanged(XUiC_ListEntry _previousEntry, XUiC_ListEntry _newEntry)
    {
        base.OnSelectionChanged(_previousEntry, _newEntry);
    }

    private static int CompareEntries(PrefabFolderEntry a, PrefabFolderEntry b)
    {
        return a.name.CompareTo(b.name);
    }
}
