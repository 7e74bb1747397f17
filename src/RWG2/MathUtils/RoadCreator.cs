namespace RWG2.MathUtils
{
	/// <summary>
	/// The parameters of the L-system that lays out roads: the axiom it grows from, how many times its
	/// rules rewrite it (Level) and the length each step of a road takes (LenMod).
	/// </summary>
	public static class RoadCreator
	{
		public static string Axiom = "F";

		public static int LenMod = 1;

		public static int Level = 1;
	}
}
