/// <summary>How long a full battery lasts at its full load.</summary>
public class AttributeBatteryDischargeTimeInMinutes : AttributeBase
{
}
