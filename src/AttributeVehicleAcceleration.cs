/// <summary>The item's vehicle acceleration attribute.</summary>
public class AttributeVehicleAcceleration : AttributeBase
{
}
