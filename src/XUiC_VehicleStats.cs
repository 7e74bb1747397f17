/// <summary>The stats of the vehicle whose window is open: its top speed (maxSpeed in vehicles.xml).</summary>
public class XUiC_VehicleStats : XUiController
{
	private EntityVehicle vehicle;

	public EntityVehicle Vehicle
	{
		get
		{
			return this.vehicle;
		}
		set
		{
			this.vehicle = value;
			this.RefreshBindings(true);
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		if (binding.FieldName == "maxspeed")
		{
			value = this.vehicle == null || this.vehicle.GetVehicle() == null || !this.vehicle.GetVehicle().Properties.Contains("maxSpeed") ? string.Empty : this.vehicle.GetVehicle().Properties.Values["maxSpeed"];
			return true;
		}
		return false;
	}
}
