namespace ModInfo
{
    /// <summary>
    /// One entry of a ModInfo.xml: the value attribute of its element.
    /// </summary>
    public class ModInfoEntry
    {
        public readonly string Value;

        public ModInfoEntry(string _value)
        {
            this.Value = _value;
        }
    }
}
