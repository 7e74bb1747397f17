/// <summary>The item's vehicle meters per liter attribute.</summary>
public class AttributeVehicleMetersPerLiter : AttributeBase
{
}
