/// <summary>
/// An object a memory pool hands out again: Reset readies it for reuse, Cleanup frees it.
/// </summary>
public interface IMemoryPoolableObject
{
    void Reset();

    void Cleanup();
}
