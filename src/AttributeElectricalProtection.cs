/// <summary>The item's electrical protection attribute.</summary>
public class AttributeElectricalProtection : AttributeBase
{
}
