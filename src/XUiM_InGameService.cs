/*
 * Builds the stat text shown for an in-game service. The only service type that produces text is
 * vending-machine rent, which yields rent price, rent period and remaining rent time. A null
 * service or any other type gives an empty string.
 */
using UnityEngine;


public class XUiM_InGameService : XUiModel
{
	public XUiM_InGameService()
	{
	}

	public static string GetServiceStats(XUi _xui, InGameService service)
	{
		if (service == null)
		{
			return string.Empty;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		// Each case appends complete lines, so adding a service type means adding a case that
		// appends its own lines.
		switch (service.ServiceType)
		{
		case InGameService.InGameServiceTypes.VendingRent:
		{
			// The figures come from the tile entity of the trader currently open in this UI, cast
			// to a vending machine.
			TileEntityVendingMachine tileEntityVendingMachine = _xui.Trader.TraderTileEntity as TileEntityVendingMachine;
			stringBuilder.Append(XUiM_InGameService.FormatString(Localization.Get("xtTraderInfoRentPrice", string.Empty), tileEntityVendingMachine.TraderData.TraderInfo.RentCost));
			stringBuilder.Append(XUiM_InGameService.FormatString(Localization.Get("xtRentTimeLong", string.Empty), tileEntityVendingMachine.TraderData.TraderInfo.RentTimeInDays, Localization.Get("vendingRentDaysLabel", string.Empty)));
			stringBuilder.Append(XUiM_InGameService.FormatString(Localization.Get("lblRentTimeLeft", string.Empty), XUiM_PlayerBuffs.GetTimeString(tileEntityVendingMachine.RentTimeLeftInSeconds)));
			break;
		}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Each line ends in a newline so that appended lines stack, e.g. a label and 3 give "label
	/// 3\n".
	/// </summary>
	private static string FormatString(string name, object value)
	{
		return string.Format("{0} {1}\n", name, value);
	}

	private static string FormatString(string name, object value, string extraText)
	{
		return string.Format("{0} {1} {2}\n", name, value, extraText);
	}
}
