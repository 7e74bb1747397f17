/// <summary>What dealt a damage.</summary>
public enum EnumDamageSourceType
{
    Bullet,
    Melee,
    FallingBlock,
    Fall,
    Explosion,
    BlockDamage,
    Corrosive,
    Electrical,
    Fire,
    Radiation
}
