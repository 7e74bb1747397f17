/// <summary>The item's degradation rate attribute.</summary>
public class AttributeDegradationRate : AttributeBase
{
}
