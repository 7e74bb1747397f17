using System;
using System.Xml;

public partial class WeatherSurvivalParametersFromXml
{
	public static bool ProcessMainDefinitions(XmlDocument _doc)
	{
		try
		{
			// Cleanup runs before the empty check, so even an empty or failing file clears earlier
			// definitions.
			WeatherSurvivalParameters.Cleanup();
			XmlElement documentElement = _doc.DocumentElement;
			if (documentElement.ChildNodes.Count < 1)
			{
				throw new Exception("No definitions in XML file!");
			}
			WeatherSurvivalParametersFromXml.processDefinition(null, documentElement);
		}
		catch (Exception ex)
		{
			// Unlike the other loaders, this message carries no file name.
			Log.Error("processMainDefinitions: " + ex.Message + ".");
			Log.Error("Stack Trace:");
			Log.Error(ex.StackTrace);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Stores each &lt;property name value&gt; under "group.name", the group being the element it
	/// stands in; other elements are groups and are read the same way.
	/// </summary>
	private static void processDefinition(string _group, XmlElement _element)
	{
		foreach (XmlNode node in _element.ChildNodes)
		{
			XmlElement child = node as XmlElement;
			if (child == null)
			{
				continue;
			}
			if (child.Name == "property")
			{
				string name = (_group == null ? "" : _group + ".") + child.GetAttribute("name");
				WeatherSurvivalParameters.Values[name] = Utils.ParseFloat(child.GetAttribute("value"));
			}
			else
			{
				WeatherSurvivalParametersFromXml.processDefinition((_group == null ? "" : _group + ".") + child.Name, child);
			}
		}
	}
}
