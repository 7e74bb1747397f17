/// <summary>The one an item action runs for, and the stack of the item it runs with.</summary>
public class ItemActionData
{
	public EntityAlive holdingEntity;

	public ItemStack itemStack;

	public ItemActionData(EntityAlive _holdingEntity, ItemStack _itemStack)
	{
		this.holdingEntity = _holdingEntity;
		this.itemStack = _itemStack;
	}
}
