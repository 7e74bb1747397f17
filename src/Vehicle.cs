using System;
using System.Collections.Generic;

/// <summary>
/// A vehicle as vehicles.xml defines it: its parts, in the order its Parts property lists them.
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
}
