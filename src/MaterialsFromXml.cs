using System;
using System.Xml;

/// <summary>
/// Utility routine that creates the material datastructure from the XML Materials
/// </summary>
public class MaterialsFromXml
{
    /// <summary>
    /// A public parameterless constructor; the class holds no state.
    /// </summary>
    public MaterialsFromXml() { }

    /// <summary>Creates a MaterialBlock for each &lt;material id&gt; element, with its properties.</summary>
    public static bool CreateMaterials(XmlFile _xmlFile)
    {
        try
        {
            MaterialBlock.materials.Clear();
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("material"))
            {
                MaterialBlock material = new MaterialBlock(element.GetAttribute("id"));
                material.Properties.Parse(element);
                material.Init();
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
