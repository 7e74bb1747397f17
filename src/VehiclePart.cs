using UnityEngine;

/// <summary>
/// A part of a vehicle, made from the vehicle's Parts property (the class VP + the name, which is also
/// its slot's tag and the kind of item the slot takes), with the item in it (type 0 when empty) and its
/// mesh. Parts tell the others through the vehicle's events (an engine charges the battery, a headlight
/// draws on it).
/// </summary>
public class VehiclePart
{
	public enum Event
	{
		DischargeBattery,
		ChargeBattery
	}

	public Vehicle vehicle;

	/// <summary>The item that fills the part (a battery); none for a part without one.</summary>
	public ItemValue itemValue = ItemValue.None.Clone();

	public GameObject mesh;

	/// <summary>1 for a whole part, 0 for a broken one.</summary>
	public float health = 1f;

	public void SetVehicle(Vehicle _vehicle)
	{
		this.vehicle = _vehicle;
	}

	/// <summary>The part's name in the vehicle's Parts property.</summary>
	public string GetTag()
	{
		return this.GetType().Name.Substring(2);
	}

	/// <summary>The kind of item the slot takes (an item's VehicleSlotType): the part's name.</summary>
	public string GetSlotType()
	{
		return this.GetTag();
	}

	public ItemValue GetItemValue()
	{
		return this.itemValue;
	}

	public GameObject GetMesh()
	{
		return this.mesh;
	}

	public bool IsBroken()
	{
		return this.health <= 0f;
	}

	/// <summary>The part's value of the vehicle's property "&lt;part name&gt;.&lt;name&gt;" (Headlight.Amps), 0 without it.</summary>
	protected float GetProperty(string _name)
	{
		string key = this.GetTag() + "." + _name;
		return this.vehicle.Properties.Contains(key) ? this.vehicle.Properties.GetFloat(key) : 0f;
	}

	/// <summary>Another part raised the event with the value (amps drawn or given).</summary>
	public virtual void HandleEvent(VehiclePart.Event _event, VehiclePart _part, float _value)
	{
	}

	/// <summary>The battery tells the part how its power stands.</summary>
	public virtual void HandleBatteryEvent(VPBattery.Event _event)
	{
	}

	public virtual void Update(float _dt)
	{
	}

	public virtual void SetItemValue(ItemValue _itemValue)
	{
		this.itemValue = _itemValue;
	}
}
