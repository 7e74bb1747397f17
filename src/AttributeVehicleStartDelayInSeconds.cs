/// <summary>The item's vehicle start delay in seconds attribute.</summary>
public class AttributeVehicleStartDelayInSeconds : AttributeBase
{
}
