namespace ModInfo
{
    /// <summary>
    /// What a mod's ModInfo.xml says of its name and version. Name is empty and Version null when
    /// the file leaves them out.
    /// </summary>
    public class ModInfo
    {
        public ModInfoEntry Name = new ModInfoEntry(string.Empty);
        public ModInfoEntry Version;
    }
}
