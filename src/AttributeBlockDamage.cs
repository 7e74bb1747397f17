/// <summary>The item's block damage attribute.</summary>
public class AttributeBlockDamage : AttributeBase
{
}
