/*
 * Serializable record linking a named weather type to an array of parameter conditions, a priority
 * that defaults to 1, and fields recording a passed condition.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;



[Serializable]
public class SpectrumControl
{
	public string name;

	public SpectrumControl.WeatherType spectrum;

	public WeatherCondition[] conditions;

	public int priority = 1;

	public int passedConditionIndex = -1;

	public WeatherCondition.WeatherParam passedCondition = WeatherCondition.WeatherParam.CloudThickness;

	public enum WeatherType
	{
		Snowy,
		Stormy,
		Rainy,
		Foggy,
		Biome,
		BloodMoon
	}
}
