using System;

/// <summary>
/// The trader the player is trading with (its stock and its tile entity or NPC) and the prices:
/// an item's value per bundle, raised or lowered 20% per markup step a vending machine's slot has;
/// a trader buys at a fifth of the value.
/// </summary>
public class XUiM_Trader : XUiModel
{
	public TraderData Trader;

	public TileEntityTrader TraderTileEntity;

	/// <summary>The trader NPC, or null for a vending machine.</summary>
	public Entity TraderEntity;

	public XUiC_TradingWindow TraderWindowGroup;

	public static int GetBuyPrice(XUi _xui, ItemValue _itemValue, int _count, ItemClass _itemClass, int _slot)
	{
		float value = XUiM_Trader.GetValue(_itemValue, _count);
		if (_slot >= 0 && _xui.Trader.Trader != null)
		{
			value *= 1f + 0.2f * _xui.Trader.Trader.GetMarkupByIndex(_slot);
		}
		return (int)Math.Ceiling(value);
	}

	public static int GetSellPrice(XUi _xui, ItemValue _itemValue, int _count, ItemClass _itemClass)
	{
		return (int)(XUiM_Trader.GetValue(_itemValue, _count) * 0.2f);
	}

	/// <summary>The value of _count of the item: its (or its block's) economic value per bundle.</summary>
	private static float GetValue(ItemValue _itemValue, int _count)
	{
		ItemClass itemClass = _itemValue.ItemClass;
		if (itemClass.IsBlock())
		{
			Block block = Block.list[_itemValue.type];
			return block.EconomicValue * _count / block.EconomicBundleSize;
		}
		return itemClass.EconomicValue * _count / itemClass.EconomicBundleSize;
	}
}
