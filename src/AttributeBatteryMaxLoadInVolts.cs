/// <summary>The item's battery max load in volts attribute.</summary>
public class AttributeBatteryMaxLoadInVolts : AttributeBase
{
}
