/// <summary>The kinds of body part a collider stands for; a mask of them selects colliders.</summary>
[System.Flags]
public enum EnumColliderType
{
    None = 0,
    Head = 1,
    Torso = 2,
    Limb = 4,
    All = Head | Torso | Limb
}
