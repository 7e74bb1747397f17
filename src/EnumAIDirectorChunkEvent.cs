/// <summary>What made noise in an area of the heat map (saved as a byte).</summary>
public enum EnumAIDirectorChunkEvent : byte
{
    Sound,
    Campfire,
    Explosion
}
