/// <summary>The item's radiation protection attribute.</summary>
public class AttributeRadiationProtection : AttributeBase
{
}
