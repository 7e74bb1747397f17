/// <summary>The vehicle's light.</summary>
public class VPHeadlight : VPPowered
{
}
