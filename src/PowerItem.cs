/// <summary>A block's place in a power network: what kind of powered thing it is.</summary>
public class PowerItem
{
	public enum PowerItemTypes
	{
		Consumer,
		Trigger,
		RangedTrap
	}
}
