/// <summary>The vehicle's ignition, on while the vehicle is started.</summary>
public class VPIgnition : VPPowered
{
}
