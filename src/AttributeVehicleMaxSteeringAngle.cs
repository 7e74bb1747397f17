/// <summary>The item's vehicle max steering angle attribute.</summary>
public class AttributeVehicleMaxSteeringAngle : AttributeBase
{
}
