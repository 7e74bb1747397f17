using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The vehicle definitions from vehicles.xml: each vehicle's properties by its name.
/// </summary>
public static class VehicleManager
{
	public static Dictionary<string, DynamicProperties> vehicleProperties = new Dictionary<string, DynamicProperties>();

	/// <summary>Reads a &lt;vehicle name&gt; element of the file; a later vehicle of the same name wins.</summary>
	public static void Init(string _filename, XmlNode _node)
	{
		XmlElement element = (XmlElement)_node;
		if (!element.HasAttribute("name"))
		{
			throw new System.Exception("Vehicle without a name in " + _filename);
		}
		DynamicProperties properties = new DynamicProperties();
		properties.Parse(element);
		vehicleProperties[element.GetAttribute("name")] = properties;
	}
}
