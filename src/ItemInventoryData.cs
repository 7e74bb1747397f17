/// <summary>The held item's data: one ItemActionData for each of its actions.</summary>
public class ItemInventoryData
{
	public ItemActionData[] actionData;

	public ItemInventoryData(EntityAlive _holdingEntity, ItemClass _itemClass)
	{
		this.actionData = new ItemActionData[_itemClass.Actions.Length];
		for (int i = 0; i < this.actionData.Length; i++)
		{
			this.actionData[i] = new ItemActionData(_holdingEntity, new ItemStack(new ItemValue(_itemClass.Id), 1));
		}
	}
}
