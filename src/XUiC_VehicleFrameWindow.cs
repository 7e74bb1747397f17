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
}
