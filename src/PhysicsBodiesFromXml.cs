using System.IO;

/// <summary>
/// Writes every registered body layout into one file, passing 1 as the indent level.
/// </summary>
public class PhysicsBodiesFromXml
{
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
		}
	}
}
