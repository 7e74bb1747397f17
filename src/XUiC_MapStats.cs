/*
 * Supplies the text for the map's stats panel through data binding. Each field name maps to a
 * case: title fields return localized labels, and value fields read the world clock, the weather,
 * and the local player's position and core temperature. Update refreshes the bindings every tick,
 * so the values follow the game. Null or unknown field names return false and are left to other
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_MapStats : XUiController
{
	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		if (fieldName == null)
		{
			return false;
		}
		// The name-to-case table is built once, on the first lookup, and the static field shares
		// it among all instances.
		if (XUiC_MapStats.bindingIndices == null)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>(9);
			dictionary.Add("time", 0);
			dictionary.Add("temperaturetitle", 1);
			dictionary.Add("temperature", 2);
			dictionary.Add("windspeed", 3);
			dictionary.Add("windspeedtitle", 4);
			dictionary.Add("elevation", 5);
			dictionary.Add("elevationtitle", 6);
			dictionary.Add("coretemperature", 7);
			dictionary.Add("coretemperaturetitle", 8);
			XUiC_MapStats.bindingIndices = dictionary;
		}
		int num;
		if (!XUiC_MapStats.bindingIndices.TryGetValue(fieldName, out num))
		{
			return false;
		}
		switch (num)
		{
		case 0:
			value = string.Empty;
			// Value fields start empty and stay empty while no game runs or no local player
			// exists, yet they still report the field as handled.
			if (XUi.IsGameRunning() && this.xui.playerUI.entityPlayer != null)
			{
				ulong worldTime = GameManager.Instance.World.worldTime;
				int num2 = GameUtils.WorldTimeToDays(worldTime);
				int num3 = GameUtils.WorldTimeToHours(worldTime);
				int num4 = GameUtils.WorldTimeToMinutes(worldTime);
				value = string.Format(Localization.Get("xuiDay"), num2, num3, num4);
			}
			return true;
		case 1:
			value = Localization.Get("xuiTempTyp", string.Empty);
			return true;
		case 2:
			value = string.Empty;
			if (XUi.IsGameRunning() && this.xui.playerUI.entityPlayer != null)
			{
				if (GamePrefs.GetBool(EnumGamePrefs.OptionsTempCelsius))
				{
					// The shown temperature is the weather reading plus the player's height
					// offset. It is converted to Celsius only when that option is set and is
					// otherwise shown with a °F suffix; either way it is rounded to a whole
					// degree.
					float num5 = Utils.ToCelsius(WeatherManager.theInstance.GetCurrentTemperatureValue() + this.xui.playerUI.entityPlayer.Stats.HeightTemperatureOffset);
					value = Mathf.RoundToInt(num5).ToString() + "°C";
				}
				else
				{
					value = Mathf.RoundToInt(WeatherManager.theInstance.GetCurrentTemperatureValue() + this.xui.playerUI.entityPlayer.Stats.HeightTemperatureOffset).ToString() + "°F";
				}
			}
			return true;
		case 3:
			value = string.Empty;
			if (XUi.IsGameRunning() && this.xui.playerUI.entityPlayer != null)
			{
				value = Mathf.RoundToInt(WeatherManager.GetWindSpeed()).ToString();
			}
			return true;
		case 4:
			value = Localization.Get("xuiWindVel", string.Empty);
			return true;
		case 5:
			value = string.Empty;
			if (XUi.IsGameRunning() && this.xui.playerUI.entityPlayer != null)
			{
				// Elevation is the player's y minus sea level, rounded to an int. The "0.00m"
				// format then adds two zero decimals and an m, so y 87.6 with sea level 30 gives
				// 58 and "58.00m".
				int num6 = Mathf.RoundToInt(this.xui.playerUI.entityPlayer.GetPosition().y - WeatherManager.SeaLevel());
				value = num6.ToString("0.00m");
			}
			return true;
		case 6:
			value = Localization.Get("xuiHeight", string.Empty);
			return true;
		case 7:
			value = string.Empty;
			if (XUi.IsGameRunning() && this.xui.playerUI.entityPlayer != null)
			{
				value = XUiM_Player.GetCoreTemp(this.xui.playerUI.entityPlayer).ToString();
			}
			return true;
		case 8:
			value = Localization.Get("xuiCoreTemp", string.Empty);
			return true;
		default:
			return false;
		}
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// Refreshing on each update keeps the clock, weather and elevation values current while
		// the panel is shown.
		base.RefreshBindings(false);
	}

	private static Dictionary<string, int> bindingIndices;
}
