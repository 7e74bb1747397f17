using System.Collections.Generic;
using System.Xml;

/// <summary>The player characters a new profile starts from (archetypes.xml), by name.</summary>
public class Archetypes
{
	public static readonly Archetypes Instance = new Archetypes();

	private readonly List<string> names = new List<string>();

	/// <summary>Reads each &lt;archetype name&gt; of the file.</summary>
	public static bool Load(XmlFile _xmlFile)
	{
		Archetypes.Instance.names.Clear();
		foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("archetype"))
		{
			Archetypes.Instance.names.Add(element.GetAttribute("name"));
		}
		return true;
	}

	public string[] GetArchetypeNames()
	{
		return this.names.ToArray();
	}
}
