namespace LogLibrary
{
    /// <summary>The game's log library; the files that import it write through Log.</summary>
    internal static class LogNamespace
    {
    }
}
