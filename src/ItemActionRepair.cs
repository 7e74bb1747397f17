/// <summary>A repair tool: the wear it takes off an item or block per use.</summary>
public class ItemActionRepair : ItemAction
{
	private float repairAmount;

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		this.repairAmount = ItemAction.ReadFloat(_props, _prefix + "Repair_amount");
	}

	public float GetRepairAmount()
	{
		return this.repairAmount;
	}
}
