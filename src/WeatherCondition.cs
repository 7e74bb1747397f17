/*
 * Serializable pairing of one weather parameter with a min and max value, defaulting to 0 and 1.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;


[Serializable]
public class WeatherCondition
{
	public WeatherCondition.WeatherParam condition;

	public float minValue;

	public float maxValue = 1f;

	public enum WeatherParam
	{
		Fog,
		Raining,
		Wet,
		Snow,
		Snowing,
		Temperature,
		Wind,
		CloudThickness
	}
}
