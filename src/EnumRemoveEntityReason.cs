/// <summary>Why an entity leaves the world.</summary>
public enum EnumRemoveEntityReason
{
    Unloaded,
    Killed
}
