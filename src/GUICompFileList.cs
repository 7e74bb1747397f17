/*
 * Shows the files of one directory that match an extension as a selectable list and tracks the
 * chosen name. UpdateLevels rebuilds both the names array and the inner GUICompList from the same
 * list, so an index in one matches the other. Each OnGUI or OnGUILayout pass copies the list's
 * selected name into Entry.
 */
using UnityEngine;
using System.IO;

public class GUICompFileList : GUIComp
{
    private FileInfo[] files;
    private string[] names;

    private GUICompList filesList;

    private string extension;

    private string ignorePrefix;
    private string directory;
    /// <summary>
    /// Starts empty and keeps its last value after Unselect, since only a non-negative index
    /// overwrites it.
    /// </summary>
    private string entry = string.Empty;


    public GUICompFileList(string _addExtension, string _ignorePrefix, string _directoy, Rect _rect)
    {
        rect = _rect;
        extension = _addExtension;
        ignorePrefix = _ignorePrefix;
        directory = _directoy;
        // The rectangle is assigned first because UpdateLevels passes it to the new inner list.
        UpdateLevels();
    }

    public string Entry => entry;

    public override void OnGUI()
    {
            this.filesList.OnGUI();

        if (this.filesList.SelectedItemIndex != -1)
        {
            this.entry = this.names[this.filesList.SelectedItemIndex];
        }
    }

    public override void OnGUILayout()
    {
        this.filesList.OnGUILayout();

        if (this.filesList.SelectedItemIndex != -1)
        {
            this.entry = this.names[this.filesList.SelectedItemIndex];
        }
    }

    public bool OnListClicked()
    {
        return this.filesList.OnListClicked();
    }

    public void SelectEntry(string _entry)
    {
        this.filesList.SelectEntry(_entry);
    }

    public void Unselect()
    {
        this.filesList.SelectedItemIndex = -1;
    }

    public void UpdateLevels()
    {
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        // The search pattern is "*" plus the extension, so ".txt" becomes "*.txt".
        foreach (object obj in Utils.GetDirectory(this.directory, "*" + this.extension))
        {
            string name;
            // Web player entries are Unity objects and entries elsewhere are FileInfo, so the name
            // comes from whichever applies.
            if (Constants.IsWebPlayer)
            {
                name = ((UnityEngine.Object)obj).name;
            }
            else
            {
                name = ((FileInfo)obj).Name;
            }
            if (this.ignorePrefix != null)
            {
                // Names starting with ignorePrefix are skipped. A null or empty value skips nothing.
                if (this.ignorePrefix.Length > 0 && name.StartsWith(this.ignorePrefix))
                {
                    continue;
                }
            }
            list.Add(Utils.RemoveExtension(name, this.extension));
        }
        this.names = list.ToArray();
        string[] names = this.names;
        this.filesList = new GUICompList(this.rect, names);
        // The first name starts selected; an empty directory gives -1, which the GUI passes check
        // before indexing names.
        this.filesList.SelectedItemIndex = ((names.Length > 0) ? 0 : -1);
    }
}
