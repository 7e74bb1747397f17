/// <summary>The item's vehicle max speed attribute.</summary>
public class AttributeVehicleMaxSpeed : AttributeBase
{
}
