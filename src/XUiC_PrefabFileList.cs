/*
 * Lists the files of one folder for picking a prefab. SetFolder stores the folder, rebuilds
 * allEntries from the files matching the filter pattern, sorted by name, and then copies them all
 * into the shown listEntries, which drops any search filter. Typing in the search box narrows
 * listEntries to the names that hold the text, and clearing the box shows every file again.
 * Double-clicking a row raises OnEntryDoubleClicked with that row's entry.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class XUiC_PrefabFileList : XUiC_List
{
    public class PrefabFileEntry : XUiListEntry
    {
        /// <summary>
        /// File name without extension; the search, the sort and the row label all use it.
        /// </summary>
        public readonly string name;

        public readonly string absolutePath;

        public PrefabFileEntry(string _name, string _absolutePath)
        {
            name = _name;
            absolutePath = _absolutePath;
        }
    }

    public delegate void EntryDoubleClickedDelegate(PrefabFileEntry _entry);

    private readonly string defaultFileFilter = A.US.ZZ(157281);

    private string folder;

    private List<PrefabFileEntry> allEntries = new List<PrefabFileEntry>();

    public event EntryDoubleClickedDelegate OnEntryDoubleClicked;

    public override void Init()
    {
        base.Init();
        for (int i = 0; i < listEntryControllers.Length; i++)
        {
            listEntryControllers[i].OnDoubleClick += handlerOnDoubleClick;
        }
    }

    protected override void OnSearchInputChanged(XUiController _sender, string _text)
    {
        base.OnSearchInputChanged(_sender, _text);
        if (_text.Length > 0)
        {
            listEntries.Clear();
            int i = 0;
            while (i < allEntries.Count)
            {
                // Case-insensitive substring test: with the text "hou", both "House_01" and
                // "Farmhouse" match, and they keep their sorted order.
                if (allEntries[i].name.IndexOf(_text, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    listEntries.Add(allEntries[i]);
                }
                i++;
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
        for (int i = 0; i < allEntries.Count; i++)
        {
            listEntries.Add(allEntries[i]);
        }
        IsDirty = true;
    }

    private void populateList()
    {
        allEntries.Clear();
        // A null or empty folder, as when the folder list loses its selection, leaves the list
        // empty.
        if (!string.IsNullOrEmpty(folder))
        {
            string[] files = System.IO.Directory.GetFiles(folder, defaultFileFilter);
            for (int i = 0; i < files.Length; i++)
            {
                allEntries.Add(new PrefabFileEntry(System.IO.Path.GetFileNameWithoutExtension(files[i]), files[i]));
            }
            allEntries.Sort(CompareEntries);
        }
    }

    public void SetFolder(string _path)
    {
        folder = _path;
        populateList();
        toggleSearchOff();
        IsDirty = true;
    }

    private void handlerOnDoubleClick(XUiController _sender, OnPressEventArgs _e)
    {
        if (this.OnEntryDoubleClicked != null)
        {
            // The sender is the row controller that was double-clicked, and its data is the
            // PrefabFileEntry that SetEntry stored on it.
            this.OnEntryDoubleClicked((_sender as XUiC_PrefabFileListEntry).GetEntry() as PrefabFileEntry);
        }
    }

    /// <summary>
    /// string.CompareTo compares by the current culture, not ordinally.
    /// </summary>
    private static int CompareEntries(PrefabFileEntry a, PrefabFileEntry b)
    {
        return a.name.CompareTo(b.name);
    }
}
