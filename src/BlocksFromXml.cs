using System;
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

    /// <summary>
    /// Creates a Block (or the Block subclass its "Class" property names) for each &lt;block id name&gt;
    /// element. With _bKeepXmlElements each block's element is kept in BlockIdToXmlElement.
    /// </summary>
    public static bool CreateBlocks(XmlFile _xmlFile, bool _bKeepXmlElements)
    {
        try
        {
            if (_bKeepXmlElements)
            {
                BlockIdToXmlElement = new Dictionary<int, XmlElement>();
            }
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("block"))
            {
                int id = int.Parse(element.GetAttribute("id"));
                DynamicProperties properties = new DynamicProperties();
                properties.Parse(element);
                string className;
                Block block = properties.Values.TryGetValue("Class", out className) ? (Block)Activator.CreateInstance(Type.GetType("Block" + className, true)) : new Block();
                block.Properties = properties;
                block.Init(id, element.GetAttribute("name"));
                if (_bKeepXmlElements)
                {
                    BlockIdToXmlElement[id] = element;
                }
            }
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("block"))
            {
                Block.list[int.Parse(element.GetAttribute("id"))].LateInit();
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("Loading XML: " + _xmlFile.Filename + " -> " + ex.Message + ".");
            return false;
        }
    }
}
