/// <summary>The item's accuracy attribute.</summary>
public class AttributeAccuracy : AttributeBase
{
}
