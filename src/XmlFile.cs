using System.IO;
using System.Xml;

/// <summary>
/// A loaded config file: the parsed document and the file's name for messages.
/// </summary>
public class XmlFile
{
    public string Filename;
    public XmlDocument XmlDoc = new XmlDocument();

    /// <summary>Loads _dir/_name.xml.</summary>
    public XmlFile(string _dir, string _name)
    {
        this.Filename = _name + ".xml";
        this.XmlDoc.Load(Path.Combine(_dir, this.Filename));
    }
}
