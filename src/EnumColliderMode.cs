/// <summary>What a body collider does: nothing, collide while alive, or carry the ragdoll.</summary>
public enum EnumColliderMode
{
    Disabled,
    Collision,
    Radgdoll
}
