/// <summary>
/// An object a memory pool hands out again.
/// </summary>
public interface IMemoryPoolableObject
{
}
