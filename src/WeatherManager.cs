using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weather by biome: on the server its own, which it sends to each client that joins; on a client,
/// the per-biome weather the server last sent, and the lightning strike it announced.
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
    /// The server's weather of each biome of its world, in the order of the biome map (as
    /// NetPackageWeather reads it); calm in a biome that has none yet.
    /// </summary>
    public static WeatherPackage[] GetServerPackages(World _world)
    {
        List<WeatherPackage> packages = new List<WeatherPackage>();
        foreach (BiomeDefinition biome in _world.Biomes.GetBiomeMap().Values)
        {
            if (biomeWeather[biome.m_Id] == null)
            {
                biomeWeather[biome.m_Id] = new WeatherPackage { biomeID = biome.m_Id };
            }
            packages.Add(biomeWeather[biome.m_Id]);
        }
        return packages.ToArray();
    }

    /// <summary>
    /// The weather where the local player is: that of the biome it stands in (in a world without
    /// biomes, the first entry); null before any arrived.
    /// </summary>
    private static WeatherPackage current()
    {
        World world = GameManager.Instance == null ? null : GameManager.Instance.World;
        EntityPlayerLocal player = world == null ? null : world.GetLocalPlayer();
        BiomeDefinition biome = player == null ? null : world.GetBiome((int)player.position.x, (int)player.position.z);
        return biomeWeather[biome == null ? 0 : biome.m_Id];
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
