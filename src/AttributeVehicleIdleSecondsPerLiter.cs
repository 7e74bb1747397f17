/// <summary>The item's vehicle idle seconds per liter attribute.</summary>
public class AttributeVehicleIdleSecondsPerLiter : AttributeBase
{
}
