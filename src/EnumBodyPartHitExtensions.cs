/// <summary>
/// Sorts EnumBodyPartHit values into arm, left leg, right leg or any leg, and maps a lower-limb
/// part to the upper part on the same side. The arm and leg tests each match only their four or two
/// named values and return false for anything else. LowerToUpperLimb returns every other value
/// unchanged, including upper limbs and non-limb parts, so it can be applied to any hit.
/// </summary>
public static class EnumBodyPartHitExtensions
{
	public static bool IsArm(this EnumBodyPartHit bodyPart)
	{
		return bodyPart == EnumBodyPartHit.LeftLowerArm ||
			   bodyPart == EnumBodyPartHit.LeftUpperArm ||
			   bodyPart == EnumBodyPartHit.RightLowerArm ||
			   bodyPart == EnumBodyPartHit.RightUpperArm;
	}

	public static bool IsLeg(this EnumBodyPartHit bodyPart)
	{
		return bodyPart.IsLeftLeg() || bodyPart.IsRightLeg();
	}

	public static bool IsLeftLeg(this EnumBodyPartHit bodyPart)
	{
		return bodyPart == EnumBodyPartHit.LeftLowerLeg ||
			   bodyPart == EnumBodyPartHit.LeftUpperLeg;
	}

	public static bool IsRightLeg(this EnumBodyPartHit bodyPart)
	{
		return bodyPart == EnumBodyPartHit.RightLowerLeg ||
			   bodyPart == EnumBodyPartHit.RightUpperLeg;
	}

	public static EnumBodyPartHit LowerToUpperLimb(this EnumBodyPartHit bodyPart)
	{
		switch (bodyPart)
		{
			case EnumBodyPartHit.LeftLowerArm:
				return EnumBodyPartHit.LeftUpperArm;
			case EnumBodyPartHit.LeftLowerLeg:
				return EnumBodyPartHit.LeftUpperLeg;
			case EnumBodyPartHit.RightLowerArm:
				return EnumBodyPartHit.RightUpperArm;
			case EnumBodyPartHit.RightLowerLeg:
				return EnumBodyPartHit.RightUpperLeg;
		}

		return bodyPart;
	}
}
