/// <summary>The load a battery can carry at once.</summary>
public class AttributeBatteryMaxLoadInVolts : AttributeBase
{
}
