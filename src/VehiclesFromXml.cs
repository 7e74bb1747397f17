/*
 * Passes each vehicle element directly under the root, with the file name, to VehicleManager.Init,
 * and skips all other nodes. A root without child nodes, or an exception from Init, is logged and
 * returns false; vehicles before the failing one have already been passed on.
 */
using System;
using System.Xml;

public class VehiclesFromXml
{
	public static bool CreateVehicles(XmlFile xmlFile)
	{
		try
		{
			XmlElement documentElement = xmlFile.XmlDoc.DocumentElement;
			if (documentElement.ChildNodes.Count < 1)
			{
				throw new Exception("No vehicles in XML file!");
			}
			for (int i = 0; i < documentElement.ChildNodes.Count; i++)
			{
				XmlNode xmlNode = documentElement.ChildNodes[i];
				if (xmlNode.NodeType == XmlNodeType.Element)
				{
					if (xmlNode.Name.Equals("vehicle"))
					{
						VehicleManager.Init(xmlFile.Filename, xmlNode);
					}
				}
			}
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
