/// <summary>The picture of the vehicle whose window is open, where its parts show.</summary>
public class XUiC_VehicleFrameWindow : XUiController
{
	public EntityVehicle Vehicle;
}
