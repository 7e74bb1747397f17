/// <summary>The item's fire protection attribute.</summary>
public class AttributeFireProtection : AttributeBase
{
}
