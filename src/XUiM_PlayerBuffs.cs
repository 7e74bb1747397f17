/*
 * Turns buffs and their timers into display text for the player's buff UI. GetInfoFromBuff fills a
 * set of static localized strings on its first call, then writes a duration line and one line per
 * stat modifier, uppercasing the result. The timer helpers return null for a missing or expired
 * timer; duration timers become hours, minutes and seconds through GetTimeString, and scheduled
 * timers become tenths of days or hours through GetScheduleTimeString. GetBuffDisplayInfo yields
 * the short label, either the time left or the notification's current value.
 */
using System;
using System.Text;
using UnityEngine;


public class XUiM_PlayerBuffs : XUiModel
{
	public XUiM_PlayerBuffs()
    {
	}

	public static string GetInfoFromBuff(EntityPlayerLocal _localPlayer, EntityUINotification notification, Buff overridenBuff)
    {
		// All templates are fetched together on the first call, and later calls reuse the static
		// fields.
		if (!XUiM_PlayerBuffs.HasLocalizationBeenCached)
        {
			XUiM_PlayerBuffs.localized_Duration = Localization.Get("xuiDuration", string.Empty);
			XUiM_PlayerBuffs.localized_Health_Gain = Localization.Get("xuiHealthGain", string.Empty);
			XUiM_PlayerBuffs.localized_Health = Localization.Get("xuiHealth", string.Empty);
			XUiM_PlayerBuffs.localized_Stamina = Localization.Get("xuiStamina", string.Empty);
			XUiM_PlayerBuffs.localized_Gassiness = Localization.Get("xuiGassiness", string.Empty);
			XUiM_PlayerBuffs.localized_Sickness = Localization.Get("xuiSickness", string.Empty);
			XUiM_PlayerBuffs.localized_Speed = Localization.Get("xuiMoveSpeed", string.Empty);
			XUiM_PlayerBuffs.localized_Wellness = Localization.Get("xuiWellness", string.Empty);
			XUiM_PlayerBuffs.localized_Core_Temp = Localization.Get("xuiTemperature", string.Empty);
			XUiM_PlayerBuffs.localized_Water = Localization.Get("xuiWater", string.Empty);
			XUiM_PlayerBuffs.localized_Food = Localization.Get("xuiFood", string.Empty);
			XUiM_PlayerBuffs.localized_StatModifierValueOT_Timer = Localization.Get("xuiStatModifierOT_Timer", string.Empty);
			XUiM_PlayerBuffs.localized_StatModifierValueOT = Localization.Get("xuiStatModifierOT", string.Empty);
			XUiM_PlayerBuffs.localized_StatModifierModifyValue_Positive_Timer = Localization.Get("xuiStatModifierModifyValue_Positive_Timer", string.Empty);
			XUiM_PlayerBuffs.string_StatModifierModifyValue_Negative_Timer = Localization.Get("xuiStatModifierModifyValue_Negative_Timer", string.Empty);
			XUiM_PlayerBuffs.localized_StatModifierModifyValue_Positive = Localization.Get("xuiStatModifierModifyValue_Positive", string.Empty);
			XUiM_PlayerBuffs.string_StatModifierModifyValue_Negative = Localization.Get("xuiStatModifierModifyValue_Negative", string.Empty);
			XUiM_PlayerBuffs.localized_StatModifierMax_Timer = Localization.Get("xuiStatModifierMax_Timer", string.Empty);
			XUiM_PlayerBuffs.localized_StatModifierMax = Localization.Get("xuiStatModifierMax", string.Empty);
			XUiM_PlayerBuffs.xuiHour = Localization.Get("xuiHour", string.Empty);
			XUiM_PlayerBuffs.xuiDay = Localization.Get("xuiDay", string.Empty);
			XUiM_PlayerBuffs.HasLocalizationBeenCached = true;
        }

		// Create the output string
		StringBuilder sbuffer = new StringBuilder();

		// Get some basic info about the buff
		Buff buff = notification.Buff;
		// A null result, from a missing or expired timer, leaves out the duration line entirely.
		string buffTimerDurationString = XUiM_PlayerBuffs.GetBuffTimerDurationString(buff.Timer);
		if (buffTimerDurationString != null)
        {
			sbuffer.AppendLine(string.Format("{0} {1}", buffTimerDurationString, XUiM_PlayerBuffs.localized_Duration));
        }

		// Make sure we actually have stat modifers to work with
		if (buff.StatModifiers == null || buff.StatModifiers.Count == 0)
        {
			// A buff with no modifiers still yields its duration line, uppercased like the full
			// text.
			return sbuffer.ToString().ToUpper();
		}

		// Go through all our stat modifiers and change them into separate lines
		for (int k = 0; k < buff.StatModifiers.Count; k++)
		{
			// Localize the stat
			string localizedStat = string.Empty;
			StatModifier statModifier = buff.StatModifiers[k];
			EntityPlayer player = _localPlayer;
			bool isHealth = false;
			// Each modifier's stat is matched against the local player's stat objects in turn; the
			// first match picks the localized name, and a stat matching none falls back to its
			// ToString text.
			if (buff.StatModifiers[k].Stat == player.Stats.Health)
            {
				localizedStat = XUiM_PlayerBuffs.localized_Health;
				isHealth = true;
            }
            else if (buff.StatModifiers[k].Stat == player.Stats.Stamina)
            {
				localizedStat = XUiM_PlayerBuffs.localized_Stamina;
            }
			else if (buff.StatModifiers[k].Stat == player.Stats.Gassiness)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Gassiness;
			}	
			else if (buff.StatModifiers[k].Stat == player.Stats.Sickness)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Sickness;
			}
			else if (buff.StatModifiers[k].Stat == player.Stats.SpeedModifier)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Speed;
			}
			else if (buff.StatModifiers[k].Stat == player.Stats.Wellness)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Wellness;
			}
			else if (buff.StatModifiers[k].Stat == player.Stats.Water)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Water;
			}
			else if (buff.StatModifiers[k].Stat == player.Stats.Food)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Food;
			}
			else if (buff.StatModifiers[k].Stat == player.Stats.CoreTemp)
			{
				localizedStat = XUiM_PlayerBuffs.localized_Core_Temp;
			}
			else
            {
				localizedStat = buff.StatModifiers[k].Stat.ToString();
            }

			// Get the raw time in a presentable format
			string singleStatModifierTimerDurationString = XUiM_PlayerBuffs.GetBuffTimerDurationString(buff.StatModifiers[k].Timer);

			// Stat modifier over time
			if (statModifier.ClassId == EnumStatModifierClassId.StatModifierValueOT)
			{
				// Get our OT Modifier
				StatModifierValueOT statModifierValueOT = statModifier as StatModifierValueOT;
				float value = statModifierValueOT.Value;
				// For health, a positive value is first passed through the player's HealthGain
				// skill effect, so the shown gain includes that adjustment; negative values are
				// shown unchanged.
				if (isHealth == true)
                {
					if (value > 0f)
                    {
						player.Skills.ModifyValue(Skill.Effects.HealthGain, ref value, null);
                    }
                }

				// The template receives the stat name, the value with at most one decimal, the
				// frequency, and, in the timer variant only, the modifier's own duration string.
				if (singleStatModifierTimerDurationString != null)
                {
					sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierValueOT_Timer, localizedStat, value.ToCultureInvariantString("0.#"), statModifierValueOT.Frequency.ToCultureInvariantString(), singleStatModifierTimerDurationString));
                }
                else
                {
					sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierValueOT, localizedStat, value.ToCultureInvariantString("0.#"), statModifierValueOT.Frequency.ToCultureInvariantString()));
				}
			}
			else if (statModifier.ClassId == EnumStatModifierClassId.StatModifierSetValue)
			{
				StatModifierSetValue statModifierSetdata = statModifier as StatModifierSetValue;
				// Shown as a percentage change from the stat's OriginalValue, rounded half up:
				// setting a stat of 100 to 75 gives -25, and the negative template is handed 25 so
				// its own wording carries the sign.
				float num12 = statModifierSetdata.Value - statModifierSetdata.Stat.OriginalValue;
				int num13 = Mathf.FloorToInt(num12 / statModifierSetdata.Stat.OriginalValue * 100f + 0.5f);
				// A change that rounds to 0 percent produces no line.
				if (num13 != 0)
				{
					if (singleStatModifierTimerDurationString != null)
					{
						if (num13 >= 0)
						{
							sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierModifyValue_Positive_Timer, localizedStat, num13, singleStatModifierTimerDurationString));
						}
						else
						{
							sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.string_StatModifierModifyValue_Negative_Timer, localizedStat, -num13, singleStatModifierTimerDurationString));
						}
					}
					else if (num13 >= 0)
					{
						sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierModifyValue_Positive, localizedStat, num13));
					}
					else
					{
						sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.string_StatModifierModifyValue_Negative, localizedStat, -num13));
					}
				}
			}
			else if (statModifier.ClassId == EnumStatModifierClassId.StatModifierModifyValue)
			{
				StatModifierModifyValue statModifierModifydata = statModifier as StatModifierModifyValue;
				// Here Value is already the change, so it is divided directly by OriginalValue:
				// adding 10 to a stat of 200 gives 5 percent.
				int num14 = Mathf.FloorToInt(statModifierModifydata.Value / statModifierModifydata.Stat.OriginalValue * 100f + 0.5f);
				if (num14 != 0)
				{
					if (singleStatModifierTimerDurationString != null)
					{
						if (num14 >= 0)
						{
							sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierModifyValue_Positive_Timer, localizedStat, num14, singleStatModifierTimerDurationString));
						}
						else
						{
							sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.string_StatModifierModifyValue_Negative_Timer, localizedStat, -num14, singleStatModifierTimerDurationString));
						}
					}
					else if (num14 >= 0)
					{
						sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierModifyValue_Positive, localizedStat, num14));
					}
					else
					{
						sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.string_StatModifierModifyValue_Negative, localizedStat, -num14));
					}
				}
			}
			else if (statModifier.ClassId == EnumStatModifierClassId.StatModifierMulValue)
			{
				StatModifierMulValue statModifierMuldata = statModifier as StatModifierMulValue;
				float num15 = 1f;
				// The shown multiplier is scaled by the overriding buff's multiplier on the same
				// stat; the loop does not stop early, so the last matching MulValue modifier wins,
				// and with no match the factor stays 1.
				if (overridenBuff != null)
				{
					for (int m = 0; m < overridenBuff.StatModifiers.Count; m++)
					{
						if (buff.StatModifiers[k].Stat == overridenBuff.StatModifiers[m].Stat)
						{
							if (overridenBuff.StatModifiers[m].ClassId == EnumStatModifierClassId.StatModifierMulValue)
							{
								num15 = (overridenBuff.StatModifiers[m] as StatModifierMulValue).Value;
							}
						}
					}
				}
				// A Value of 0.5 with factor 1 prints 50; unlike the other branches this line uses
				// no localized template and no timer.
				sbuffer.AppendLine(string.Format("{0} {1}", localizedStat, (statModifierMuldata.Value * num15 * 100f).ToCultureInvariantString("0.#")));
			}
			else if (statModifier.ClassId == EnumStatModifierClassId.StatModifierMax)
			{
				StatModifierMax statModifierMaxdata = statModifier as StatModifierMax;
				// Max modifiers print the raw Value with no percentage conversion, plus the
				// duration when the modifier has its own timer.
				if (singleStatModifierTimerDurationString != null)
				{
					sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierMax_Timer, localizedStat, statModifierMaxdata.Value.ToCultureInvariantString(), singleStatModifierTimerDurationString));
				}
				else
				{
					sbuffer.AppendLine(string.Format(XUiM_PlayerBuffs.localized_StatModifierMax, localizedStat, statModifierMaxdata.Value.ToCultureInvariantString()));
				}
			}
		}
		return sbuffer.ToString().ToUpper();
	}

	/// <summary>
	/// Splits a count of seconds into whole hours, minutes and seconds, each followed by its
	/// localized unit: 3725 gives 1 hour, 2 minutes and 5 seconds. A zero part becomes an empty
	/// string but keeps its separating space, so 90 yields a leading space before the minutes.
	/// </summary>
	public static string GetTimeString(float currentTime)
	{
		int num = (int)Math.Floor((double)(currentTime / 3600f));
		int num2 = (int)Math.Floor((double)((currentTime - num * 3600) / 60f));
		// The seconds part comes from the remainder of the whole value, so any fraction below one
		// second is dropped.
		int num3 = (int)Math.Floor((double)currentTime % 60.0);
		string result = "{0} {1} {2}";
		string text;
		if (num > 0)
		{
			text = string.Format("{0}{1}", num, Localization.Get("xuiStatModifierTimeHours", string.Empty));
		}
		else
		{
			text = string.Empty;
		}
		string text2;
		if (num2 > 0)
		{
			text2 = string.Format("{0}{1}", num2, Localization.Get("xuiStatModifierTimeMinutes", string.Empty));
		}
		else
		{
			text2 = string.Empty;
		}
		string text3;
		if (num3 > 0)
		{
			text3 = string.Format("{0}{1}", num3, Localization.Get("xuiStatModifierTimeSeconds", string.Empty));
		}
		else
		{
			text3 = string.Empty;
		}
		return string.Format(result, text, text2, text3);
	}

	public static string GetBuffTimerDurationString(BuffTimer timer)
	{
		if (timer == null || timer == BuffTimer.Null)
		{
			return null;
		}
		if (timer.Expired)
		{
			return null;
		}
		// This helper describes a timer's full length, not what remains: a Duration of 600 at a
		// TickRate of 20 is divided and rounded half up to 30, then shown as 30 seconds. Every
		// other timer is read as a BuffTimerScheduled whose Duration is in ticks.
		if (timer is BuffTimerDuration)
		{
			return XUiM_PlayerBuffs.GetTimeString(Mathf.FloorToInt((timer as BuffTimerDuration).Duration / (timer as BuffTimerDuration).TickRate + 0.5f));
		}
		BuffTimerScheduled buffTimerScheduled = timer as BuffTimerScheduled;
		return XUiM_PlayerBuffs.GetScheduleTimeString(buffTimerScheduled.Duration);
	}

	/// <summary>
	/// Same rules as the duration helper but reads TimeLeft, so the text counts down while the buff
	/// runs; GetBuffDisplayInfo uses it for its label.
	/// </summary>
	public static string GetBuffTimerTimeLeftString(BuffTimer timer)
	{
		if (timer == null || timer == BuffTimer.Null)
		{
			return null;
		}
		if (timer.Expired)
		{
			return null;
		}
		if (timer is BuffTimerDuration)
		{
			BuffTimerDuration buffTimerDuration = timer as BuffTimerDuration;
			return XUiM_PlayerBuffs.GetTimeString(Mathf.FloorToInt(buffTimerDuration.TimeLeft / buffTimerDuration.TickRate + 0.5f));
		}
		BuffTimerScheduled buffTimerScheduled = timer as BuffTimerScheduled;
		return XUiM_PlayerBuffs.GetScheduleTimeString(buffTimerScheduled.TimeLeft);
	}

	private static string GetScheduleTimeString(int totalTimeInTicks)
	{
		// 24000 ticks make a day and 1000 make an hour. Output is the whole count, a point and one
		// tenths digit. Example: 36000 ticks is 1 day with a 12000 remainder, 5 tenths, written 1.5.
		int num = totalTimeInTicks / (int)GameUtils.TicksPerDay;
		totalTimeInTicks -= num * (int)GameUtils.TicksPerDay;
		if (num > 0)
		{
			// From a 22800 remainder the rounded tenths would reach 10, so the digit is held at 9.
			if (totalTimeInTicks >= 22800)
			{
				return string.Format("{0}.{1} {2}", num, 9, XUiM_PlayerBuffs.xuiDay);
			}
			return string.Format("{0}.{1} {2}", num, (int)Mathf.Floor((float)totalTimeInTicks / 24000f * 10f + 0.5f), XUiM_PlayerBuffs.xuiDay);
		}
		else
		{
			// Under one day the remainder is shown in hours of 1000 ticks with the same clamp:
			// 2500 ticks gives 2 hours and 500 left, written 2.5, while 2950 would round to 10
			// tenths and is held at 2.9.
			int num2 = totalTimeInTicks / 1000;
			totalTimeInTicks -= num2 * 1000;
			if (totalTimeInTicks >= 900)
			{
				return string.Format("{0}.{1} {2}", num2, 9, XUiM_PlayerBuffs.xuiHour);
			}
			return string.Format("{0}.{1} {2}", num2, (int)Mathf.Floor((float)totalTimeInTicks / 1000f * 10f + 0.5f), XUiM_PlayerBuffs.xuiHour);
		}
	}

	/// <summary>
	/// Picks the short text shown with a notification icon. When overridenBuff is given, its timer
	/// replaces the notification's own, and any running timer wins over the value display.
	/// </summary>
	public static string GetBuffDisplayInfo(EntityUINotification notification, Buff overridenBuff = null)
	{
		if (notification.Buff != null)
		{
			Buff buff = notification.Buff;
			if (overridenBuff != null)
			{
				buff = overridenBuff;
			}
			string buffTimerTimeLeftString = XUiM_PlayerBuffs.GetBuffTimerTimeLeftString(buff.Timer);
			if (buffTimerTimeLeftString != null)
			{
				return buffTimerTimeLeftString;
			}
			if (notification.DisplayMode == EnumEntityUINotificationDisplayMode.IconPlusCurrentValue)
			{
				string units = notification.Units;
				if (units != null)
				{
					switch (units)
					{
					// CurrentValue is treated as a fraction and truncated, so 0.456 shows as 45%.
					case "%":
					{
						int num2 = (int)(notification.CurrentValue * 100f);
						return num2.ToString() + "%";
					}
					// The value is taken as Fahrenheit and converted only when the Celsius option
					// is set; both results are truncated toward zero by the int cast.
					case "degreesF":
						if (GamePrefs.GetBool(EnumGamePrefs.OptionsTempCelsius))
						{
							int num3 = (int)Utils.ToCelsius(notification.CurrentValue);
							return num3.ToString() + "°C";
						}
						return ((int)notification.CurrentValue).ToString() + "°F";
					}
				}
			}
		}
		// Reached with no buff, with no timer outside the current-value mode, or with units other
		// than the two handled.
		return string.Empty;
	}

	/// <summary>
	/// Templates and unit labels filled once by GetInfoFromBuff; GetScheduleTimeString reads
	/// xuiHour and xuiDay from here, so they hold null until GetInfoFromBuff has run at least once.
	/// </summary>
	private static string localized_Duration;

	private static string localized_Health_Gain;

	private static string localized_Health;

	private static string localized_Stamina;

	private static string localized_Gassiness;

	private static string localized_Sickness;

	private static string localized_Speed;

	private static string localized_Wellness;

	private static string localized_Core_Temp;

	private static string localized_Water;

	private static string localized_Food;

	private static string localized_StatModifierValueOT_Timer;

	private static string localized_StatModifierValueOT;

	private static string localized_StatModifierModifyValue_Positive_Timer;

	private static string string_StatModifierModifyValue_Negative_Timer;

	private static string localized_StatModifierModifyValue_Positive;

	private static string string_StatModifierModifyValue_Negative;

	private static string localized_StatModifierMax_Timer;

	private static string localized_StatModifierMax;

	private static string xuiHour;

	private static string xuiDay;

	/// <summary>
	/// GetInfoFromBuff sets this after filling the fields above; setting it back to false makes the
	/// next call fetch every template again.
	/// </summary>
	public static bool HasLocalizationBeenCached;
}
