/// <summary>The item's battery discharge time in minutes attribute.</summary>
public class AttributeBatteryDischargeTimeInMinutes : AttributeBase
{
}
