/*
 * Row controller for the world list that keeps the entry it shows and answers the "name" binding
 * with that entry's name, or with an empty string when no entry is set. Any other field returns
 * false, so BindingItem keeps searching parent controllers.
 */
using System.Collections.Generic;

public class XUiC_WorldListEntry : XUiC_ListEntry
{
	private XUiV_Label nameLabel;

	private XUiC_WorldList.WorldListEntry worldListEntry;

	public override void SetEntry(XUiListEntry _data)
	{
		base.SetEntry(_data);
		this.worldListEntry = _data as XUiC_WorldList.WorldListEntry;
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		if (fieldName != null)
		{
			Dictionary<string, int> strs = new Dictionary<string, int>(1)
			{
				{ "name", 0 }
			};
			if (strs.TryGetValue(fieldName, out int num))
			{
				if (num != 0)
				{
					return false;
				}
				value = (this.worldListEntry != null ? this.worldListEntry.name : string.Empty);
				return true;
			}
		}
		return false;
	}
}
