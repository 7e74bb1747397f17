namespace ModInfo
{
    /// <summary>
    /// What a mod's ModInfo.xml says of it. Name is empty and the others null when the file
    /// leaves them out.
    /// </summary>
    public class ModInfo
    {
        public ModInfoEntry Name = new ModInfoEntry(string.Empty);
        public ModInfoEntry Description;
        public ModInfoEntry Author;
        public ModInfoEntry Version;
        public ModInfoEntry Website;
    }
}
