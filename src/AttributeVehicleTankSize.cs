/// <summary>The item's vehicle tank size attribute.</summary>
public class AttributeVehicleTankSize : AttributeBase
{
}
