/// <summary>Where damage comes from.</summary>
public enum EnumDamageSourceType
{
	Melee,
	Bullet,
	Explosion,
	Fall,
	FallingBlock,
	BlockDamage,
	Corrosive,
	Electrical,
	Fire,
	Radiation
}
