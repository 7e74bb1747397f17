/// <summary>The item's vehicle traction attribute.</summary>
public class AttributeVehicleTraction : AttributeBase
{
}
