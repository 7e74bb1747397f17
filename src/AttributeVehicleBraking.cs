/// <summary>The item's vehicle braking attribute.</summary>
public class AttributeVehicleBraking : AttributeBase
{
}
