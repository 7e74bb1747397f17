/*
 * Loads trader definitions into the static tables on TraderInfo. LoadTraderInfo checks the root
 * and calls processMainTraders. processMainTraders clears both tables, then walks the root's
 * children in order: trader_item_group elements become named groups through ProcessItemGroup, and
 * trader_info elements become TraderInfo objects whose items and tier groups are filled by
 * ProcessTrader and ProcessTierItemGroup. All three use processItemEntries to turn item elements
 * into TraderItemEntry lists. A group reference is resolved at the moment it is read, so each
 * group must appear earlier in the file than its first use. Any exception is logged and returns
 * false.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public partial class TradersFromXml
{
	public static bool LoadTraderInfo(XmlFile xmlFile)
	{
		try
		{
			XmlElement documentElement = xmlFile.XmlDoc.DocumentElement;
			if (documentElement.ChildNodes.Count < 1)
			{
				throw new Exception("No buns in XML file!");
			}
			TradersFromXml.processMainTraders(documentElement);
		}
		catch (Exception ex)
		{
			Log.Error("Loading XML: " + xmlFile.Filename + " -> " + ex.Message + ".");
			Log.Error("Stack Trace:");
			Log.Error(ex.StackTrace);
			return false;
		}
		return true;
	}
	
	private static void ProcessTrader(TraderInfo _traderInfo, XmlElement _xmlTrader)
	{
		// The count defaults to 1..1. "dyn" stores -1 in both bounds, and any other text goes to
		// Utils.ParseMinMaxCount.
		_traderInfo.minCount = 1;
		_traderInfo.maxCount = 1;
		if (_xmlTrader.HasAttribute("count"))
		{
			string attribute = _xmlTrader.GetAttribute("count");
			if (attribute == "dyn")
			{
				_traderInfo.minCount = -1;
				_traderInfo.maxCount = -1;
			}
			else
			{
				Utils.ParseMinMaxCount(_xmlTrader.GetAttribute("count"), out _traderInfo.minCount, out _traderInfo.maxCount);
			}
		}
		// The trader's id, as text, is used only to name the trader in error messages. Only direct
		// children named item are read here; tier_group children are skipped.
		TradersFromXml.processItemEntries(_traderInfo.Id.ToString(), _xmlTrader.ChildNodes, _traderInfo.traderItems, -1, -1);
	}
	
	private static void ProcessTierItemGroup(TraderInfo _traderInfo, XmlElement _xmlTierGroup)
	{
		TraderInfo.TierItemGroup tierItemGroup = new TraderInfo.TierItemGroup();
		tierItemGroup.minCount = 1;
		tierItemGroup.maxCount = 1;
		if (_xmlTierGroup.HasAttribute("count"))
		{
			string attribute = _xmlTierGroup.GetAttribute("count");
			if (attribute == "dyn")
			{
				tierItemGroup.minCount = -1;
				tierItemGroup.maxCount = -1;
			}
			else
			{
				Utils.ParseMinMaxCount(_xmlTierGroup.GetAttribute("count"), out tierItemGroup.minCount, out tierItemGroup.maxCount);
			}
		}
		// player_level is required. Without it, the exception aborts the whole load.
		if (_xmlTierGroup.HasAttribute("player_level"))
		{
			Utils.ParseMinMaxCount(_xmlTierGroup.GetAttribute("player_level"), out tierItemGroup.minLevel, out tierItemGroup.maxLevel);
		}
		else
		{
			throw new Exception("ItemGroup must have a valid 'player_level' attribute with format: 'minlevel-maxlevel'. Single level can be used by just not using the '-'.");
		}
		TradersFromXml.processItemEntries(_traderInfo.Id.ToString(), _xmlTierGroup.ChildNodes, tierItemGroup.traderItems, -1, -1);
		// The tier group is added only after its items have parsed.
		_traderInfo.TierItemGroups.Add(tierItemGroup);
	}
	
	private static void ProcessItemGroup(XmlElement _xmlItemGroup)
	{
		if (!_xmlItemGroup.HasAttribute("name"))
		{
			throw new Exception("Item Group is missing a name property!");
		}
		string text = _xmlItemGroup.GetAttribute("name");
		// Both tables are cleared at the start of the load, so this catches only duplicates within
		// the same file.
		if (TraderInfo.traderItemGroups.ContainsKey(text))
		{
			throw new Exception("Duplicate item group check on: " + text);
		}
		TraderInfo.TraderItemGroup traderItemGroup = new TraderInfo.TraderItemGroup();
		traderItemGroup.name = text;
		// The group is registered before its items are parsed.
		TraderInfo.traderItemGroups[text] = traderItemGroup;
		traderItemGroup.minCount = 1;
		traderItemGroup.maxCount = 1;
		if (_xmlItemGroup.HasAttribute("count"))
		{
			string attribute = _xmlItemGroup.GetAttribute("count");
			if (attribute == "dyn")
			{
				traderItemGroup.minCount = -1;
				traderItemGroup.maxCount = -1;
			}
			else
			{
				Utils.ParseMinMaxCount(_xmlItemGroup.GetAttribute("count"), out traderItemGroup.minCount, out traderItemGroup.maxCount);
			}
		}
		TradersFromXml.processItemEntries(traderItemGroup.name, _xmlItemGroup.ChildNodes, traderItemGroup.items, -1, -1);
		for (int i = 0; i < traderItemGroup.items.Count; i++)
		{
			// Each entry gets a back-reference to the group that holds it.
			traderItemGroup.items[i].parentGroup = traderItemGroup;
		}
	}
	
	private static void processItemEntries(string _referenceName, XmlNodeList _nodeTraderItems, List<TraderInfo.TraderItemEntry> _itemEntries, int _defaultMinQuality, int _defaultMaxQuality)
	{
		// Only element nodes named item are used; comments, text and other elements are skipped.
		foreach (object obj in _nodeTraderItems)
		{
			XmlNode xmlNode = (XmlNode)obj;
			if (xmlNode.NodeType == XmlNodeType.Element)
			{
				if (xmlNode.Name.Equals("item"))
				{
					XmlElement xmlElement = (XmlElement)xmlNode;
					TraderInfo.TraderItemEntry traderItemEntry = new TraderInfo.TraderItemEntry();
					// Without a prob attribute, the probability defaults to 1. Text that fails to
					// parse throws.
					traderItemEntry.prob = 1f;
					if (xmlElement.HasAttribute("prob"))
					{
						if (!Utils.TryParseFloat(xmlElement.GetAttribute("prob"), out traderItemEntry.prob))
						{
							throw new Exception("Invalid probability value '" + xmlElement.GetAttribute("prob") + "'! Must be between 0 and 1.");
						}
					}
					// When both group and name are present, group wins and name is not read.
					if (xmlElement.HasAttribute("group"))
					{
						string attribute = xmlElement.GetAttribute("group");
						if (!TraderInfo.traderItemGroups.TryGetValue(attribute, out traderItemEntry.group))
						{
							throw new Exception("Unknown reference to item group '" + attribute + "'. The group tag has to be before the original use of that group in the XML!. For '" + _referenceName + "'!");
						}
					}
					else if (xmlElement.HasAttribute("name"))
					{
						traderItemEntry.item = new TraderInfo.TraderItem();
						string attribute2 = xmlElement.GetAttribute("name");
						traderItemEntry.item.itemValue = ItemClass.GetItem(attribute2, false);
						// An unknown name gives an empty ItemValue, which is turned into an
						// exception here.
						if (traderItemEntry.item.itemValue.IsEmpty())
						{
							throw new Exception("Item '" + attribute2 + "' not found!");
						}
					}
					else
					{
						throw new Exception("No name for item group or id for item in '" + _referenceName + "'!");
					}
					traderItemEntry.minCount = 1;
					traderItemEntry.maxCount = 1;
					// count is read only for group references and stackable items. For example,
					// count="5" on an item that cannot stack leaves it at 1..1.
					if (traderItemEntry.item == null || ItemClass.GetForId(traderItemEntry.item.itemValue.type).CanStack())
					{
						if (xmlElement.HasAttribute("count"))
						{
							Utils.ParseMinMaxCount(xmlElement.GetAttribute("count"), out traderItemEntry.minCount, out traderItemEntry.maxCount);
						}
					}
					// Every caller passes -1 for both default quality values.
					traderItemEntry.minQuality = _defaultMinQuality;
					traderItemEntry.maxQuality = _defaultMaxQuality;
					if (xmlElement.HasAttribute("quality"))
					{
						Utils.ParseMinMaxCount(xmlElement.GetAttribute("quality"), out traderItemEntry.minQuality, out traderItemEntry.maxQuality);
					}
					_itemEntries.Add(traderItemEntry);
				}
			}
		}
	}

	/// <summary>
	/// Reads the root's &lt;trader_item_group&gt; elements into TraderInfo.traderItemGroups and its
	/// &lt;trader_info id reset_interval min_inventory max_inventory min_items_swapped
	/// max_items_swapped player_owned rentable rent_cost rent_time&gt; elements, with their items and &lt;tier_group&gt; children, into
	/// TraderInfo.traderInfoList, replacing what was loaded before.
	/// </summary>
	private static void processMainTraders(XmlElement _root)
	{
		TraderInfo.traderItemGroups.Clear();
		// Array.Clear sets every slot to null but keeps the array's length, so trader ids must fit
		// within its existing size.
		Array.Clear(TraderInfo.traderInfoList, 0, TraderInfo.traderInfoList.Length);
		foreach (XmlNode node in _root.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element == null)
			{
				continue;
			}
			if (element.Name == "trader_item_group")
			{
				TradersFromXml.ProcessItemGroup(element);
			}
			else if (element.Name == "trader_info")
			{
				TraderInfo traderInfo = new TraderInfo();
				// These six attributes are required: a missing one yields an empty string, which
				// makes int.Parse throw. rent_cost and rent_time default to 0.
				traderInfo.Id = int.Parse(element.GetAttribute("id"));
				traderInfo.ResetInterval = int.Parse(element.GetAttribute("reset_interval"));
				traderInfo.MinInventory = int.Parse(element.GetAttribute("min_inventory"));
				traderInfo.MaxInventory = int.Parse(element.GetAttribute("max_inventory"));
				traderInfo.MinItemsSwapped = int.Parse(element.GetAttribute("min_items_swapped"));
				traderInfo.MaxItemsSwapped = int.Parse(element.GetAttribute("max_items_swapped"));
				// As with quests, only exact lowercase "true" counts as true.
				traderInfo.PlayerOwned = element.GetAttribute("player_owned") == "true";
				traderInfo.Rentable = element.GetAttribute("rentable") == "true";
				traderInfo.RentCost = element.HasAttribute("rent_cost") ? int.Parse(element.GetAttribute("rent_cost")) : 0;
				traderInfo.RentTimeInDays = element.HasAttribute("rent_time") ? int.Parse(element.GetAttribute("rent_time")) : 0;
				TradersFromXml.ProcessTrader(traderInfo, element);
				// GetElementsByTagName searches all descendants of the trader, not only direct
				// children.
				foreach (XmlElement tierGroup in element.GetElementsByTagName("tier_group"))
				{
					TradersFromXml.ProcessTierItemGroup(traderInfo, tierGroup);
				}
				// The id is used as an index, so an id outside the array throws and the load
				// returns false. A later trader with the same id replaces the earlier one without
				// error.
				TraderInfo.traderInfoList[traderInfo.Id] = traderInfo;
			}
		}
	}
}
