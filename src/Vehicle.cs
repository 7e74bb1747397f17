using System;
using System.Collections.Generic;

/// <summary>
/// A vehicle as vehicles.xml defines it: its parts, in the order its Parts property lists them (each
/// updated in that order, so a battery listed last settles what the others drew in the frame).
/// </summary>
public class Vehicle
{
	public string Name;

	public DynamicProperties Properties;

	public List<VehiclePart> Parts = new List<VehiclePart>();

	public Vehicle(string _name)
	{
		this.Name = _name;
		this.Properties = VehicleManager.vehicleProperties[_name];
		string parts;
		if (this.Properties.Values.TryGetValue("Parts", out parts))
		{
			foreach (string part in parts.Split(','))
			{
				VehiclePart vp = (VehiclePart)Activator.CreateInstance(Type.GetType("VP" + part.Trim(), true));
				vp.SetVehicle(this);
				this.Parts.Add(vp);
			}
		}
	}

	public List<VehiclePart> GetParts()
	{
		return this.Parts;
	}

	/// <summary>The part in the slot of the tag takes the item.</summary>
	public void SetPartInSlot(string _tag, ItemValue _itemValue)
	{
		VehiclePart part = this.Parts.Find(_p => _p.GetTag() == _tag);
		if (part != null)
		{
			part.SetItemValue(_itemValue.Clone());
		}
	}

	/// <summary>The first part of the kind, or null.</summary>
	public T FindPart<T>() where T : VehiclePart
	{
		return (T)this.Parts.Find(_p => _p is T);
	}

	/// <summary>A part raises the event: every part hears it.</summary>
	public void FireEvent(VehiclePart.Event _event, VehiclePart _from, float _value)
	{
		foreach (VehiclePart part in this.Parts)
		{
			part.HandleEvent(_event, _from, _value);
		}
	}

	/// <summary>The battery tells the part how its power stands.</summary>
	public void EmitEvent(VehiclePart _part, VPBattery.Event _event)
	{
		_part.HandleBatteryEvent(_event);
	}

	public void Update(float _dt)
	{
		foreach (VehiclePart part in this.Parts)
		{
			part.Update(_dt);
		}
	}
}
