using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A kind of trader from traders.xml: what it may stock, how much, and how often it restocks.
/// </summary>
public class TraderInfo
{
	public class TraderItem
	{
		public ItemValue itemValue;
	}

	/// <summary>One line of a stock list: an item, or a named group to pick an item from.</summary>
	public class TraderItemEntry
	{
		public float prob;

		public TraderItemGroup group;

		public TraderItem item;

		public int minCount;

		public int maxCount;

		public int minQuality;

		public int maxQuality;

		public TraderItemGroup parentGroup;
	}

	public class TraderItemGroup
	{
		public string name;

		public int minCount;

		public int maxCount;

		public List<TraderItemEntry> items = new List<TraderItemEntry>();
	}

	/// <summary>Items offered to players whose level is within minLevel..maxLevel.</summary>
	public class TierItemGroup
	{
		public int minCount;

		public int maxCount;

		public int minLevel;

		public int maxLevel;

		public List<TraderItemEntry> traderItems = new List<TraderItemEntry>();
	}

	public static TraderInfo[] traderInfoList = new TraderInfo[256];

	/// <summary>The item traders take and give as money.</summary>
	public static string CurrencyItem = "casinoCoin";

	public static Dictionary<string, TraderItemGroup> traderItemGroups = new Dictionary<string, TraderItemGroup>();

	public int Id;

	/// <summary>A vending machine a player placed (and stocks), or one players may rent.</summary>
	public bool PlayerOwned;

	public bool Rentable;

	public int RentCost;

	public int RentTimeInDays;

	public int minCount;

	public int maxCount;

	/// <summary>Days between restocks; below 1 the trader never restocks.</summary>
	public int ResetInterval;

	public int MinItemsSwapped;

	public int MaxItemsSwapped;

	public int MinInventory;

	public int MaxInventory;

	public List<TraderItemEntry> traderItems = new List<TraderItemEntry>();

	public List<TierItemGroup> TierItemGroups = new List<TierItemGroup>();

	/// <summary>The rent's length in real seconds: a game day lasts an hour.</summary>
	public int RentTimeInSeconds
	{
		get
		{
			return this.RentTimeInDays * 3600;
		}
	}

	public int ResetIntervalInTicks
	{
		get
		{
			return this.ResetInterval * (int)GameUtils.TicksPerDay;
		}
	}

	/// <summary>
	/// _count new stacks picked from the stock list, entries weighted by prob plus _probBonus and
	/// group entries resolved to one of their items; counts are scaled by _countScale (at least 1).
	/// </summary>
	public ItemStack[] Spawn(int _count, float _countScale, float _probBonus)
	{
		return TraderInfo.spawnFrom(this.traderItems, _count, _countScale, _probBonus);
	}

	/// <summary>_count new stacks picked from the tier group's list.</summary>
	public ItemStack[] SpawnTierGroup(int _index, int _count)
	{
		return TraderInfo.spawnFrom(this.TierItemGroups[_index].traderItems, _count, 1f, 0f);
	}

	private static ItemStack[] spawnFrom(List<TraderItemEntry> _entries, int _count, float _countScale, float _probBonus)
	{
		ItemStack[] stacks = new ItemStack[_entries.Count == 0 ? 0 : _count];
		for (int i = 0; i < stacks.Length; i++)
		{
			TraderItemEntry entry = TraderInfo.pick(_entries, _probBonus);
			while (entry.group != null)
			{
				entry = TraderInfo.pick(entry.group.items, _probBonus);
			}
			int count = Mathf.Max(1, Mathf.RoundToInt(Random.Range(entry.minCount, entry.maxCount + 1) * _countScale));
			stacks[i] = new ItemStack(entry.item.itemValue.Clone(), count);
		}
		return stacks;
	}

	private static TraderItemEntry pick(List<TraderItemEntry> _entries, float _probBonus)
	{
		float total = 0f;
		foreach (TraderItemEntry entry in _entries)
		{
			total += entry.prob + _probBonus;
		}
		float roll = Random.Range(0f, total);
		foreach (TraderItemEntry entry in _entries)
		{
			roll -= entry.prob + _probBonus;
			if (roll < 0f)
			{
				return entry;
			}
		}
		return _entries[_entries.Count - 1];
	}
}
