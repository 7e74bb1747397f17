/// <summary>How an entity is stunned; only None lets it move.</summary>
public enum EnumEntityStunType
{
    None,
    Kneel,
    Prone
}
