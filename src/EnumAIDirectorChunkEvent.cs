/// <summary>The kinds of noise that raise the activity the AI director keeps per area of chunks.</summary>
public enum EnumAIDirectorChunkEvent : byte
{
    Campfire
}
