/// <summary>The item's vehicle start chance attribute.</summary>
public class AttributeVehicleStartChance : AttributeBase
{
}
