using UnityEngine;

/// <summary>
/// The weather the players see: on a client, the per-biome weather the server last sent, and the
/// lightning strike it announced.
/// </summary>
public class WeatherManager
{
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
}
