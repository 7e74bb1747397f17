using System.IO;
using System.Xml;

/// <summary>
/// Writes every registered body layout into one file, passing 1 as the indent level.
/// </summary>
public class PhysicsBodiesFromXml
{
	/// <summary>
	/// Reads the layouts that Save writes: each "name X{" line starts layout X, each collider line
	/// inside it adds a collider, "}" ends it.
	/// </summary>
	public static bool Load(XmlFile _xmlFile)
	{
		PhysicsBodyLayout.Reset();
		PhysicsBodyLayout layout = null;
		foreach (string raw in _xmlFile.XmlDoc.DocumentElement.InnerText.Split('\n'))
		{
			string line = raw.Trim();
			if (line.StartsWith("name ") && line.EndsWith("{"))
			{
				layout = PhysicsBodyLayout.New();
				layout.Rename(line.Substring(5, line.Length - 6));
			}
			else if (line == "}")
			{
				layout = null;
			}
			else if (layout != null && line.StartsWith("collider;"))
			{
				layout.Colliders.Add(PhysicsBodyColliderConfiguration.Parse(line));
			}
		}
		return true;
	}

	public static void Save(string path)
	{
		// File.CreateText overwrites any existing file, and the using block closes it even if a
		// layout write throws.
		using (StreamWriter streamWriter = File.CreateText(path))
		{
			streamWriter.WriteLine("<TestFuncs>");
			streamWriter.WriteLine("\t<TestMethodCatalogue TestFixtureType=\"PlayerStateTest\">");
			foreach (PhysicsBodyLayout physicsBodyLayout in PhysicsBodyLayout.BodyLayouts)
			{
				physicsBodyLayout.Write(streamWriter, 1);
			}
			streamWriter.WriteLine("\t</TestMethodCatalogue>");
			streamWriter.WriteLine("</TestFuncs>");
		}
	}
}
