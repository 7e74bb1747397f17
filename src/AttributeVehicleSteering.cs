/// <summary>The item's vehicle steering attribute.</summary>
public class AttributeVehicleSteering : AttributeBase
{
}
