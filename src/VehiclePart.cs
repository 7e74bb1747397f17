/// <summary>
/// A part of a vehicle, made from the vehicle's Parts property (the class VP + the name), and the item
/// that fills it.
/// </summary>
public class VehiclePart
{
	public Vehicle vehicle;

	/// <summary>The item that fills the part (a battery); none for a part without one.</summary>
	public ItemValue itemValue = ItemValue.None.Clone();

	public void SetVehicle(Vehicle _vehicle)
	{
		this.vehicle = _vehicle;
	}
}
