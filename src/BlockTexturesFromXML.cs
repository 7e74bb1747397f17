/// <summary>
/// An empty class with no members, fields or behavior of its own.
/// </summary>
public class BlockTexturesFromXML
{

}
