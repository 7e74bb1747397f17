/// <summary>The item's concussive protection attribute.</summary>
public class AttributeConcussiveProtection : AttributeBase
{
}
