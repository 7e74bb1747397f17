/// <summary>
/// Reports whether a damage source type is one of the ten types listed as affected by armor; every
/// other value gives false.
/// </summary>
public static class EnumDamageSourceExtensions
{
	public static bool AffectedByArmor(this EnumDamageSourceType s)
	{
		return s == EnumDamageSourceType.Bullet || s == EnumDamageSourceType.Melee || s == EnumDamageSourceType.FallingBlock || s == EnumDamageSourceType.Fall || s == EnumDamageSourceType.Explosion || s == EnumDamageSourceType.BlockDamage || s == EnumDamageSourceType.Corrosive || s == EnumDamageSourceType.Electrical || s == EnumDamageSourceType.Fire || s == EnumDamageSourceType.Radiation;
	}
}
