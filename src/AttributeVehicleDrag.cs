/// <summary>The item's vehicle drag attribute.</summary>
public class AttributeVehicleDrag : AttributeBase
{
}
