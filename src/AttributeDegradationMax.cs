/// <summary>The item's degradation max attribute.</summary>
public class AttributeDegradationMax : AttributeBase
{
}
