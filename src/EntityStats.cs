using System.Collections.Generic;

/// <summary>
/// A living entity's stats, with the notifications its UI shows (such as its active buffs).
/// </summary>
public class EntityStats
{
	public List<EntityUINotification> Notifications = new List<EntityUINotification>();

	public Stat Health = new Stat("Health", 100f, 100f);

	public Stat Stamina = new Stat("Stamina", 100f, 100f);

	public Stat Food = new Stat("Food", 100f, 100f);

	public Stat Water = new Stat("Water", 100f, 100f);

	public Stat Wellness = new Stat("Wellness", 100f, 100f);

	public Stat Gassiness = new Stat("Gassiness", 0f, 100f);

	public Stat Sickness = new Stat("Sickness", 0f, 100f);

	public Stat SpeedModifier = new Stat("SpeedModifier", 1f, 1f);

	/// <summary>The body's temperature in degrees Fahrenheit.</summary>
	public Stat CoreTemp = new Stat("CoreTemp", 70f, 200f);
}
