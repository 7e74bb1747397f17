using System.Collections.Generic;
using System.Xml;
using UMA;

/// <summary>The player characters a new profile starts from (archetypes.xml), by name.</summary>
public class Archetypes
{
	public static readonly Archetypes Instance = new Archetypes();

	private readonly List<string> names = new List<string>();

	private readonly Dictionary<string, Archetype> archetypes = new Dictionary<string, Archetype>();

	/// <summary>Reads each &lt;archetype name male&gt; of the file.</summary>
	public static bool Load(XmlFile _xmlFile)
	{
		Archetypes.Instance.names.Clear();
		Archetypes.Instance.archetypes.Clear();
		foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("archetype"))
		{
			string name = element.GetAttribute("name");
			Archetypes.Instance.names.Add(name);
			Archetypes.Instance.archetypes[name] = new Archetype { IsMale = element.GetAttribute("male") == "true" };
		}
		return true;
	}

	public string[] GetArchetypeNames()
	{
		return this.names.ToArray();
	}

	/// <summary>The archetype of the name, or null.</summary>
	public Archetype GetArchetype(string _name)
	{
		Archetype archetype;
		return _name != null && this.archetypes.TryGetValue(_name, out archetype) ? archetype : null;
	}

	/// <summary>Builds the character's recipe from the archetype: its body shape.</summary>
	public static void BuildUMA(Archetype _archetype, UMAData _umaData, object _slots, object _overlays, Entity _entity)
	{
		if (!_umaData.umaRecipe.dna.Contains(_archetype.Dna))
		{
			_umaData.umaRecipe.AddDna(_archetype.Dna);
		}
	}
}
