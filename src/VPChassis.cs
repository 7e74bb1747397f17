/// <summary>
/// Adds nothing to VehiclePart; a chassis is a plain vehicle part.
/// </summary>
public class VPChassis : VehiclePart
{
	public VPChassis()
	{
	}
}
