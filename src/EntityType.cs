/// <summary>What kind of entity an entity is.</summary>
public enum EntityType
{
    Unknown,
    Player
}
