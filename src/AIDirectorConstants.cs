/// <summary>Switches of the AI director.</summary>
public static class AIDirectorConstants
{
    /// <summary>Logs what the director's parts decide.</summary>
    public static bool DebugOutput = false;
}
