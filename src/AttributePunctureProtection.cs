/// <summary>The item's puncture protection attribute.</summary>
public class AttributePunctureProtection : AttributeBase
{
}
