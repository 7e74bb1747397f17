/// <summary>The part of a body a hit lands on.</summary>
public enum EnumBodyPartHit
{
    None,
    Torso,
    Head,
    LeftUpperArm,
    LeftLowerArm,
    RightUpperArm,
    RightLowerArm,
    LeftUpperLeg,
    LeftLowerLeg,
    RightUpperLeg,
    RightLowerLeg
}
