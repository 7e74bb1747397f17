using System.Collections.Generic;

/// <summary>
/// The notifications shown beside the toolbelt for collected items and icons.
/// </summary>
public class XUiC_CollectedItemList
{
	public List<string> IconNotifications = new List<string>();

	/// <summary>Shows the icon; with _bReplace an earlier notification of the same icon goes.</summary>
	public void AddIconNotification(string _icon, bool _bReplace)
	{
		if (_bReplace)
		{
			this.IconNotifications.Remove(_icon);
		}
		this.IconNotifications.Add(_icon);
	}

	/// <summary>The item left the player's items: its notification goes.</summary>
	public void RemoveItemStack(ItemStack _stack)
	{
		this.IconNotifications.Remove(_stack.itemValue.ItemClass.GetIconName());
	}
}
