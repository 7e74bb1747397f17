/// <summary>
/// What spawned an entity.
/// </summary>
public enum EnumSpawnerSource
{
    Unknown,
    Dynamic,
    Biome
}
