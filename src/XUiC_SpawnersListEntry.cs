/// <summary>
/// Binds one row of the spawners list. SetEntry keeps the entry if it is a SpawnerEntry, and
/// GetBindingValue supplies its name for one binding field, or an empty string when there is no
/// entry.
/// </summary>
public class XUiC_SpawnersListEntry : XUiC_ListEntry
{
    private XUiV_Label xuiVLabel;

    private XUiC_SpawnersList.SpawnerEntry spawnerEntry;

    public XUiC_SpawnersListEntry()
    {
    }

    public override void SetEntry(XUiListEntry _data)
    {
        base.SetEntry(_data);
        // Other entry types leave the field null, so the row binds an empty name.
        this.spawnerEntry = (_data as XUiC_SpawnersList.SpawnerEntry);
    }

    public override bool GetBindingValue(ref string value, BindingItem binding)
    {
        string fieldName = binding.FieldName;
        if (fieldName != null)
        {
            if (fieldName == A.US.ZZ(129738))
            {
                value = ((this.spawnerEntry == null) ? string.Empty : this.spawnerEntry.name);
                return true;
            }
        }
        return false;
    }
}
