/*
 * Holds the data for one purchasable in-game service, whose type can only be VendingRent: name,
 * description, icon and price as plain get/set properties, plus a callback that the service info
 * window invokes whenever its visibility changes.
 */
using System;

public class InGameService
{
	public Action<bool> VisibleChangedHandler;

	private InGameService.InGameServiceTypes serviceType;

	private string name;

	private string description;

	private string icon;

	private int price;

	public InGameService.InGameServiceTypes ServiceType
	{
		get
		{
			return this.serviceType;
		}
		set
		{
			this.serviceType = value;
		}
	}

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public string Description
	{
		get
		{
			return this.description;
		}
		set
		{
			this.description = value;
		}
	}

	public string Icon
	{
		get
		{
			return this.icon;
		}
		set
		{
			this.icon = value;
		}
	}

	public int Price
	{
		get
		{
			return this.price;
		}
		set
		{
			this.price = value;
		}
	}

	public enum InGameServiceTypes
	{
		VendingRent
	}
}
