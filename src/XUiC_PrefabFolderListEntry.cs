/*
 * Acts as one row of the prefab folder list: it keeps the PrefabFolderEntry it is given and
 * answers the one binding it knows with that entry's name, or with an empty string when it has no
 * entry.
 */
using System.Collections.Generic;

public class XUiC_PrefabFolderListEntry : XUiC_ListEntry
{
    private XUiV_Label label;

    private XUiC_PrefabFolderList.PrefabFolderEntry entry;

    private static Dictionary<string, int> indexLookup;

    public override void SetEntry(XUiListEntry _data)
    {
        base.SetEntry(_data);
        entry = _data as XUiC_PrefabFolderList.PrefabFolderEntry;
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        string fieldName = binding.FieldName;
        // The name-to-index table is built on first use and shared by every row; a null or unknown
        // field name returns false.
        if (fieldName != null && (indexLookup ?? (indexLookup = new Dictionary<string, int>
        {
            { A.US.ZZ(129738), 0 }
        })).TryGetValue(fieldName, out var index))
        {
            switch (index)
            {
                case 0:
                    value = ((entry == null) ? string.Empty : entry.name);
                    return true;
            }
        }
        return false;
    }
}
