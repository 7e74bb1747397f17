/// <summary>Met once the player has crafted Value (default 1) of the item that ID names.</summary>
public class ObjectiveCraft : BaseObjective
{
	public int Crafted;

	public override void AddHooks()
	{
		QuestEventManager.Current.CraftItem += this.Current_CraftItem;
	}

	public override void RemoveHooks()
	{
		QuestEventManager.Current.CraftItem -= this.Current_CraftItem;
	}

	private void Current_CraftItem(ItemStack _stack)
	{
		if (_stack.itemValue.ItemClass != null && _stack.itemValue.ItemClass.GetItemName() == this.ID)
		{
			this.Crafted += _stack.count;
			this.Complete = this.Crafted >= (string.IsNullOrEmpty(this.Value) ? 1 : int.Parse(this.Value));
		}
	}
}
