using System.Collections.Generic;

/// <summary>
/// One trader's stock: what it sells, the items of its tier groups, and when it last restocked
/// (world time; 0 means never).
/// </summary>
public class TraderData
{
	public int TraderID;

	public ulong lastInventoryUpdate;

	public List<ItemStack> PrimaryInventory = new List<ItemStack>();

	public List<ItemStack[]> TierItemGroups = new List<ItemStack[]>();
}
