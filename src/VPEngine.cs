/// <summary>The vehicle's engine: while it runs it charges the battery with its ChargeAmps.</summary>
public class VPEngine : VehiclePart
{
	public bool IsRunning;

	public override void Update(float _dt)
	{
		if (this.IsRunning && !this.IsBroken())
		{
			this.vehicle.FireEvent(VehiclePart.Event.ChargeBattery, this, this.GetProperty("ChargeAmps"));
		}
	}
}
