/// <summary>In which modes a body collider is enabled.</summary>
[System.Flags]
public enum EnumColliderEnabledFlags
{
    None = 0,
    Collision = 1,
    Ragdoll = 2,
    All = Collision | Ragdoll
}
