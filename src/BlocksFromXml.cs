using System.Collections.Generic;
using System.Xml;

/// This script creates blocks based on XML input.
public partial class BlocksFromXml
{
    /// <summary>
    /// Maps block IDs to XmlElements.
    /// </summary>
    public static Dictionary<int, XmlElement> BlockIdToXmlElement;

    public BlocksFromXml() { }

    /// <summary>
    /// Creates blocks defined in the file.
    /// </summary>
    /// <param name="_xmlFile">XML file to parse.</param>
    /// <returns>True if file parsed sucessfully</returns>
    public static bool CreateBlocks(XmlFile _xmlFile)
    {
        // Forwards to the two-argument overload with false. BlockIdToXmlElement has no
        // initializer, so it stays null until assigned.
        return CreateBlocks(_xmlFile, false);
    }
}
