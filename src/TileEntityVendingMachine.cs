using System.Collections.Generic;

/// <summary>
/// A vending machine: its owner, or a player renting it, stocks it and sets its prices. Renting
/// costs the trader's RentCost in the currency item and lasts RentTimeInDays days of world time;
/// a player rents one machine at a time.
/// </summary>
public class TileEntityVendingMachine : TileEntityTrader
{
	public enum RentResult
	{
		Allowed,
		AlreadyRented,
		NotEnoughMoney,
		AlreadyRentingVM
	}

	/// <summary>The machine each player rents now, by player id.</summary>
	private static readonly Dictionary<string, TileEntityVendingMachine> rentals = new Dictionary<string, TileEntityVendingMachine>();

	/// <summary>The player who placed the machine; null for a trader's machine.</summary>
	private string owner;

	private string renter = string.Empty;

	private ulong rentalEndTime;

	public TileEntityVendingMachine(Chunk _chunk) : base(_chunk)
	{
	}

	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.VendingMachine;
	}

	public string GetOwner()
	{
		return this.owner;
	}

	/// <summary>The player who placed the machine.</summary>
	public void SetOwner(string _playerId)
	{
		this.owner = _playerId;
	}

	private bool IsRented
	{
		get
		{
			return this.renter != string.Empty && GameManager.Instance.World.worldTime < this.rentalEndTime;
		}
	}

	/// <summary>The running rent's time left in real seconds (a game day lasts an hour); the rent's whole length while the machine is not rented.</summary>
	public int RentTimeLeftInSeconds
	{
		get
		{
			return this.IsRented ? (int)((this.rentalEndTime - GameManager.Instance.World.worldTime) * 3600 / GameUtils.TicksPerDay) : this.TraderData.TraderInfo.RentTimeInSeconds;
		}
	}

	/// <summary>The owner and the current renter may stock the machine and set its prices.</summary>
	public bool IsUserAllowed(string _playerId)
	{
		return _playerId == this.owner || (this.IsRented && _playerId == this.renter);
	}

	/// <summary>Whether the local player may rent the machine now.</summary>
	public TileEntityVendingMachine.RentResult CanRent()
	{
		string playerId = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		TileEntityVendingMachine rented;
		if (this.IsRented)
		{
			return TileEntityVendingMachine.RentResult.AlreadyRented;
		}
		if (LocalPlayerUI.GetUIForPrimaryPlayer().xui.PlayerInventory.GetItemCount(ItemClass.GetItem(TraderInfo.CurrencyItem)) < this.TraderData.TraderInfo.RentCost)
		{
			return TileEntityVendingMachine.RentResult.NotEnoughMoney;
		}
		if (TileEntityVendingMachine.rentals.TryGetValue(playerId, out rented) && rented.IsRented && rented.renter == playerId)
		{
			return TileEntityVendingMachine.RentResult.AlreadyRentingVM;
		}
		return TileEntityVendingMachine.RentResult.Allowed;
	}

	/// <summary>The local player pays the rent and rents the machine; false when renting is not allowed.</summary>
	public bool Rent()
	{
		if (this.CanRent() != TileEntityVendingMachine.RentResult.Allowed)
		{
			return false;
		}
		TraderInfo info = this.TraderData.TraderInfo;
		LocalPlayerUI.GetUIForPrimaryPlayer().xui.PlayerInventory.RemoveItem(new ItemStack(ItemClass.GetItem(TraderInfo.CurrencyItem), info.RentCost));
		this.renter = GamePrefs.GetString(EnumGamePrefs.PlayerId);
		this.rentalEndTime = GameManager.Instance.World.worldTime + (ulong)info.RentTimeInDays * GameUtils.TicksPerDay;
		TileEntityVendingMachine.rentals[this.renter] = this;
		return true;
	}
}
