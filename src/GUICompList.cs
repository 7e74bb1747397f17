using UnityEngine;

/// <summary>A list of entries, each a button; a click selects the entry.</summary>
public class GUICompList : GUIComp
{
    private readonly string[] entries;

    private bool clicked;

    public int SelectedItemIndex = -1;

    public GUICompList(Rect _rect, string[] _entries)
    {
        this.rect = _rect;
        this.entries = _entries;
    }

    public override void OnGUI()
    {
        this.OnGUILayout();
    }

    public override void OnGUILayout()
    {
        for (int i = 0; i < this.entries.Length; i++)
        {
            if (GUILayout.Button(this.entries[i]))
            {
                this.SelectedItemIndex = i;
                this.clicked = true;
            }
        }
    }

    /// <summary>Whether an entry was clicked since the last time this was asked.</summary>
    public bool OnListClicked()
    {
        bool result = this.clicked;
        this.clicked = false;
        return result;
    }

    /// <summary>Selects the entry with the text; false when there is none.</summary>
    public bool SelectEntry(string _entry)
    {
        int index = System.Array.IndexOf(this.entries, _entry);
        if (index < 0)
        {
            return false;
        }
        this.SelectedItemIndex = index;
        return true;
    }
}
