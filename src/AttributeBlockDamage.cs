/// <summary>The damage an explosive does to blocks.</summary>
public class AttributeBlockDamage : AttributeBase
{
}
