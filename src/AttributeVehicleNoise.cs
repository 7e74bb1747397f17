/// <summary>The item's vehicle noise attribute.</summary>
public class AttributeVehicleNoise : AttributeBase
{
}
