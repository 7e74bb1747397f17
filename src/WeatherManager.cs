using UnityEngine;

/// <summary>
/// The weather the players see: on a client, the per-biome weather the server last sent, and the
/// lightning strike it announced.
/// </summary>
public class WeatherManager
{
    public static WeatherManager theInstance = new WeatherManager();

    /// <summary>The world time of the lightning strike to show; 0 for none.</summary>
    public static ulong sTriggeredLightningGameTime;

    public static Vector3 sLightningPos;

    /// <summary>The weather of each biome, by biome id.</summary>
    public static WeatherPackage[] biomeWeather = new WeatherPackage[256];

    public static void ProcessServerPackages(WeatherPackage[] _packages)
    {
        if (_packages == null)
        {
            return;
        }
        foreach (WeatherPackage package in _packages)
        {
            biomeWeather[package.biomeID] = package;
        }
    }

    /// <summary>
    /// The weather where the players are: the weather the server last sent for the first biome (the
    /// biomes are not placed by position here); null before any arrived.
    /// </summary>
    private static WeatherPackage current()
    {
        return biomeWeather[0];
    }

    /// <summary>The air temperature, in degrees Fahrenheit; 0 before any weather arrived.</summary>
    public float GetCurrentTemperatureValue()
    {
        WeatherPackage weather = current();
        return weather == null ? 0f : weather.param[(int)WeatherCondition.WeatherParam.Temperature];
    }

    public static float GetWindSpeed()
    {
        WeatherPackage weather = current();
        return weather == null ? 0f : weather.param[(int)WeatherCondition.WeatherParam.Wind];
    }

    /// <summary>The height elevations are measured from: the worlds here have no sea, so it lies at the world's floor.</summary>
    public static float SeaLevel()
    {
        return 0f;
    }
}
