using System.Collections.Generic;

namespace UAI
{
	/// <summary>
	/// The utility AI packages read from utilityai.xml by name, and how many targets a decision
	/// weighs.
	/// </summary>
	public static class UAIBase
	{
		public static int MaxEntitiesToConsider = 5;

		public static int MaxWaypointsToConsider = 5;

		public static Dictionary<string, UAIPackage> AIPackages = new Dictionary<string, UAIPackage>();

		public static void Cleanup()
		{
			AIPackages.Clear();
		}
	}
}
