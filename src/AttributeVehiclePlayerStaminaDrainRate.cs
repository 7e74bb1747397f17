/// <summary>The item's vehicle player stamina drain rate attribute.</summary>
public class AttributeVehiclePlayerStaminaDrainRate : AttributeBase
{
}
