/// <summary>The item's falloff range attribute.</summary>
public class AttributeFalloffRange : AttributeBase
{
}
