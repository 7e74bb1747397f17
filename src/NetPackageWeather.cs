/*
 * Carries per-biome weather state and one lightning strike between peers. write sends, for each
 * WeatherPackage, its param values, rain, snow, wetness, surface snow and biome id, then the
 * lightning time and position. read fills packages in the same order, sizing them from the world's
 * biome map. ProcessPackage hands the result to WeatherManager, so read and write must keep an
 * identical field order.
 */
using UnityEngine;

public class NetPackageWeather : NetPackage
{
	private WeatherPackage[] packages;

	private Vector3 lightningPos;

	private ulong lightningTime;

	public NetPackageWeather()
	{
	}

	public NetPackageWeather(WeatherPackage[] _packages, ulong _lightningTime, Vector3 _lightningPos)
	{
		packages = _packages;
		lightningTime = _lightningTime;
		lightningPos = _lightningPos;
	}

	/// <summary>
	/// Keeps existing packages; otherwise creates one empty WeatherPackage per biome map entry,
	/// e.g. 5 biomes give 5 packages. Returns false when the game manager, world, biomes or map is
	/// missing.
	/// </summary>
	public bool AllocateWeatherPackages()
	{
		if (packages != null)
		{
			return true;
		}
		if ((bool)GameManager.Instance && GameManager.Instance.World != null && GameManager.Instance.World.Biomes != null)
		{
			global::System.Collections.Generic.Dictionary<uint, BiomeDefinition> biomeMap = GameManager.Instance.World.Biomes.GetBiomeMap();
			if (biomeMap != null)
			{
				packages = new WeatherPackage[biomeMap.Count];
				for (int i = 0; i < biomeMap.Count; i++)
				{
					packages[i] = new WeatherPackage();
				}
			}
		}
		return packages != null;
	}

	public override NetPackageType GetPackageId()
	{
		return NetPackageType.Weather;
	}

	public override void read(global::System.IO.BinaryReader _br)
	{
		// Without the world's biomes there is nothing to read the weather into: the package stays
		// empty and changes nothing.
		if (!AllocateWeatherPackages())
		{
			return;
		}
		// No count is sent, so the reader's biome count must equal the writer's array length or
		// every later value is misread.
		for (int i = 0; i < packages.Length; i++)
		{
			for (int j = 0; j < packages[i].param.Length; j++)
			{
				packages[i].param[j] = _br.ReadSingle();
			}
			packages[i].particleRain = _br.ReadSingle();
			packages[i].particleSnow = _br.ReadSingle();
			packages[i].surfaceWet = _br.ReadSingle();
			packages[i].surfaceSnow = _br.ReadSingle();
			packages[i].biomeID = _br.ReadByte();
		}
		lightningTime = _br.ReadUInt64();
		lightningPos.x = _br.ReadSingle();
		lightningPos.y = _br.ReadSingle();
		lightningPos.z = _br.ReadSingle();
	}

	public override void write(global::System.IO.BinaryWriter _bw)
	{
		base.write(_bw);
		for (int i = 0; i < packages.Length; i++)
		{
			for (int j = 0; j < packages[i].param.Length; j++)
			{
				_bw.Write(packages[i].param[j]);
			}
			_bw.Write(packages[i].particleRain);
			_bw.Write(packages[i].particleSnow);
			_bw.Write(packages[i].surfaceWet);
			_bw.Write(packages[i].surfaceSnow);
			_bw.Write(packages[i].biomeID);
		}
		_bw.Write(lightningTime);
		_bw.Write(lightningPos.x);
		_bw.Write(lightningPos.y);
		_bw.Write(lightningPos.z);
	}

	public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
	{
		if (_world != null)
		{
			// Only a nonzero time is adopted, and only while no strike is pending (zero), so a
			// later packet cannot replace a pending strike.
			if (WeatherManager.sTriggeredLightningGameTime == 0L && lightningTime > 0)
			{
				WeatherManager.sTriggeredLightningGameTime = lightningTime;
				WeatherManager.sLightningPos = lightningPos;
			}
			WeatherManager.ProcessServerPackages(packages);
		}
	}

	public override int GetLength()
	{
		return 0;
	}
}
