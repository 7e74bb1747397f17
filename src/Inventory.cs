/// <summary>
/// What an entity carries at hand: the item it holds and the state of that item's actions.
/// </summary>
public class Inventory
{
	private readonly EntityAlive entity;

	public ItemClass holdingItem;

	public ItemInventoryData holdingItemData;

	public Inventory(EntityAlive _entity)
	{
		this.entity = _entity;
	}

	/// <summary>Takes the item in hand, with fresh data for each of its actions.</summary>
	public void SetHoldingItem(ItemClass _itemClass)
	{
		this.holdingItem = _itemClass;
		this.holdingItemData = new ItemInventoryData(this.entity, _itemClass);
	}
}
