using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Named string values read from the &lt;property name="..." value="..."/&gt; children of a config
/// element (a block, an item...).
/// </summary>
public class DynamicProperties
{
    public Dictionary<string, string> Values = new Dictionary<string, string>();

    public bool Contains(string _name)
    {
        return this.Values.ContainsKey(_name);
    }

    public float GetFloat(string _name)
    {
        return float.Parse(this.Values[_name], CultureInfo.InvariantCulture);
    }

    /// <summary>Adds each property child of the element; a later one with the same name wins.</summary>
    public void Parse(XmlElement _element)
    {
        foreach (XmlNode node in _element.ChildNodes)
        {
            XmlElement property = node as XmlElement;
            if (property != null && property.Name == "property")
            {
                this.Values[property.GetAttribute("name")] = property.GetAttribute("value");
            }
        }
    }
}
