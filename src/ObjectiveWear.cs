/// <summary>Met once the player wears the item that ID names.</summary>
public class ObjectiveWear : BaseObjective
{
	public override void AddHooks()
	{
		QuestEventManager.Current.WearItem += this.Current_WearItem;
	}

	public override void RemoveHooks()
	{
		QuestEventManager.Current.WearItem -= this.Current_WearItem;
	}

	private void Current_WearItem(ItemValue _item)
	{
		if (_item.ItemClass != null && _item.ItemClass.GetItemName() == this.ID)
		{
			this.Complete = true;
		}
	}
}
