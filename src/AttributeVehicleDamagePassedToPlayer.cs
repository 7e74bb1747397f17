/// <summary>The item's vehicle damage passed to player attribute.</summary>
public class AttributeVehicleDamagePassedToPlayer : AttributeBase
{
}
