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
}
