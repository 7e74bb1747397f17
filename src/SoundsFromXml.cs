using System;
using System.Xml;

public partial class SoundsFromXml
{
	public static bool CreateSounds(XmlFile xmlFile)
	{
		try
		{
			XmlElement documentElement = xmlFile.XmlDoc.DocumentElement;
			if (documentElement.ChildNodes.Count < 1)
			{
				throw new Exception("No sounds in XML file!");
			}
			// The reset happens only after the root check passes, so an empty file leaves the
			// current sounds in place.
			Audio.Manager.Reset();
			SoundsFromXml.processMainSounds(null, documentElement);
		}
		catch (Exception ex)
		{
			Log.Error("Loading XML: " + xmlFile.Filename + " -> " + ex.Message + ".");
			Log.Error("Stack Trace:");
			Log.Error(ex.StackTrace);
			return false;
		}
		return true;
	}
}
