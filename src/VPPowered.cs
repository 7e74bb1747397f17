/// <summary>A part that draws Amps from the battery while it is on, and goes off when the battery has no power for it.</summary>
public class VPPowered : VehiclePart
{
	public bool IsOn;

	public override void Update(float _dt)
	{
		if (this.IsOn && !this.IsBroken())
		{
			this.vehicle.FireEvent(VehiclePart.Event.DischargeBattery, this, this.GetProperty("Amps"));
		}
	}

	public override void HandleBatteryEvent(VPBattery.Event _event)
	{
		if (_event == VPBattery.Event.PowerDepleted)
		{
			this.IsOn = false;
		}
	}
}
