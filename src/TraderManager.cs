/*
 * Restocks a trader's stock once its reset interval has passed in world time.
 * TraderInventoryRequested compares the world clock with the trader's last update and works out
 * how many items to remove and add, so the count lands near the trader's minimum and maximum, plus
 * a random number of swaps. It then removes random entries, spawns new stacks and merges them into
 * partial stacks where possible, and rebuilds the tier item groups.
 */
using System;
using UnityEngine;

public class TraderManager
{
	private WorldBase world;

	public TraderManager(WorldBase _world)
	{
		world = _world;
	}

	public void TraderInventoryRequested(TraderData trader, int _entityIdThatOpenedIt)
	{
		TraderInfo traderInfo = TraderInfo.traderInfoList[trader.TraderID];
		if (traderInfo == null)
		{
			return;
		}
		// A reset interval below 1 turns restocking off for this trader.
		if (traderInfo.ResetInterval < 1)
		{
			return;
		}
		ulong worldTime = world.GetWorldTime();
		// If the clock reads earlier than the last update, the stored time drops to 1, so the
		// elapsed time is measured from near zero.
		if (worldTime < trader.lastInventoryUpdate)
		{
			trader.lastInventoryUpdate = 1uL;
		}
		// A lastInventoryUpdate of 0 means the trader was never restocked, so its first request
		// always restocks.
		if ((int)(worldTime - trader.lastInventoryUpdate) < traderInfo.ResetIntervalInTicks && trader.lastInventoryUpdate > 0L)
		{
			return;
		}
		ulong resetIntervalInTicks = (ulong)traderInfo.ResetIntervalInTicks;
		// Snaps to the start of the current interval plus one. With 24000 ticks and worldTime
		// 50000, it stores 48001, and the next restock happens once worldTime reaches 72001.
		trader.lastInventoryUpdate = worldTime / resetIntervalInTicks * resetIntervalInTicks + 1L;
		int num = UnityEngine.Random.Range(traderInfo.MinItemsSwapped, traderInfo.MaxItemsSwapped);
		int num2 = 0;
		int num3 = 0;
		int count = trader.PrimaryInventory.Count;
		// With Min 10, Max 20 and 6 items, this adds 4 plus 0 to 9 items, and num drops by 4 but
		// not below 0.
		if (count < traderInfo.MinInventory)
		{
			int num4 = UnityEngine.Random.Range(0, traderInfo.MaxInventory - traderInfo.MinInventory);
			int num5 = traderInfo.MinInventory - count;
			num2 += num5 + num4;
			num -= num5;
			num = Math.Max(num, 0);
		}
		else if (count > traderInfo.MaxInventory)
		{
			int num4 = UnityEngine.Random.Range(0, traderInfo.MaxInventory - traderInfo.MinInventory);
			int num5 = count - traderInfo.MaxInventory;
			num3 += num5 + num4;
		}
		else
		{
			int num4 = UnityEngine.Random.Range(traderInfo.MinInventory, traderInfo.MaxInventory);
			if (num4 < count)
			{
				num3 += count - num4;
			}
			else if (num4 > count)
			{
				num2 += num4 - count;
			}
		}
		// The swap count goes to both sides, so swapped items replace removed ones without
		// changing the net size.
		num3 += num;
		num2 += num;
		for (int i = 0; i < num3; i++)
		{
			if (trader.PrimaryInventory.Count > 0)
			{
				trader.PrimaryInventory.RemoveAt(UnityEngine.Random.Range(0, trader.PrimaryInventory.Count));
			}
		}
		if (num2 > 0)
		{
			ItemStack[] array = traderInfo.Spawn(num2, 1f, 0f);
			for (int j = 0; j < array.Length; j++)
			{
				ItemStack itemStack = array[j];
				ItemClass forId = ItemClass.GetForId(itemStack.itemValue.type);
				// Stackable items without quality are merged into existing partial stacks up to
				// Stacknumber; a stack that is fully absorbed becomes empty and is not added.
				if (!forId.HasQuality)
				{
					for (int k = 0; k < trader.PrimaryInventory.Count; k++)
					{
						ItemStack itemStack2 = trader.PrimaryInventory[k];
						if (itemStack2.itemValue.type == itemStack.itemValue.type && itemStack2.count < forId.Stacknumber.Value)
						{
							int num6 = Math.Min(forId.Stacknumber.Value - itemStack2.count, itemStack.count);
							itemStack2.count += num6;
							itemStack.count -= num6;
							if (itemStack.count == 0)
							{
								array[j] = ItemStack.Empty.Clone();
							}
						}
					}
				}
				if (!array[j].IsEmpty())
				{
					trader.PrimaryInventory.Add(array[j]);
				}
			}
		}
		// Tier groups are rebuilt from scratch on every restock, sized by the same added count.
		trader.TierItemGroups.Clear();
		for (int l = 0; l < traderInfo.TierItemGroups.Count; l++)
		{
			trader.TierItemGroups.Add(traderInfo.SpawnTierGroup(l, num2));
		}
	}
}
