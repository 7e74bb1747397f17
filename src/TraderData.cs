using System.Collections.Generic;

/// <summary>
/// One trader's stock: what it sells, the items of its tier groups, and when it last restocked
/// (world time; 0 means never); its money, and the markup of each slot of its stock (a vending
/// machine's owner sets them, in steps of 20% between -80% and +100%).
/// </summary>
public class TraderData
{
	public const int MinMarkup = -4;

	public const int MaxMarkup = 5;

	public int TraderID;

	public ulong lastInventoryUpdate;

	public List<ItemStack> PrimaryInventory = new List<ItemStack>();

	public List<ItemStack[]> TierItemGroups = new List<ItemStack[]>();

	public int AvailableMoney;

	/// <summary>The markup steps of the stock's slots, by slot; missing slots have none.</summary>
	private List<int> markups = new List<int>();

	public TraderInfo TraderInfo
	{
		get
		{
			return TraderInfo.traderInfoList[this.TraderID];
		}
	}

	public int GetMarkupByIndex(int _slot)
	{
		return _slot < this.markups.Count ? this.markups[_slot] : 0;
	}

	public void IncreaseMarkup(int _slot)
	{
		this.SetMarkup(_slot, System.Math.Min(this.GetMarkupByIndex(_slot) + 1, TraderData.MaxMarkup));
	}

	public void DecreaseMarkup(int _slot)
	{
		this.SetMarkup(_slot, System.Math.Max(this.GetMarkupByIndex(_slot) - 1, TraderData.MinMarkup));
	}

	/// <summary>The slot left the stock: the later slots' markups move up one, as their stacks did.</summary>
	public void RemoveMarkup(int _slot)
	{
		if (_slot < this.markups.Count)
		{
			this.markups.RemoveAt(_slot);
		}
	}

	private void SetMarkup(int _slot, int _markup)
	{
		while (this.markups.Count <= _slot)
		{
			this.markups.Add(0);
		}
		this.markups[_slot] = _markup;
	}
}
