/// <summary>
/// Empty abstract base class; it declares no members and can't be instantiated.
/// </summary>
public abstract class XUiListEntry
{
}
