using System.Collections.Generic;

/// <summary>
/// The weather survival settings from weathersurvival.xml, by "group.name" (for example
/// "temperature.cold").
/// </summary>
public static class WeatherSurvivalParameters
{
	public static Dictionary<string, float> Values = new Dictionary<string, float>();

	public static void Cleanup()
	{
		Values.Clear();
	}
}
