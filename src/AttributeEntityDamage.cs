/// <summary>The item's entity damage attribute.</summary>
public class AttributeEntityDamage : AttributeBase
{
}
