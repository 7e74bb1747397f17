/// <summary>The picture of the vehicle whose window is open, where its parts show.</summary>
public class XUiC_VehicleFrameWindow : XUiController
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
		if (binding.FieldName == "vehiclename")
		{
			value = this.vehicle == null || this.vehicle.GetVehicle() == null ? string.Empty : Localization.Get(this.vehicle.GetVehicle().Name);
			return true;
		}
		return false;
	}
}
