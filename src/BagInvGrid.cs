/// <summary>The backpack's slots as the windows' grid shows them.</summary>
public class BagInvGrid
{
	private readonly Bag bag;

	public BagInvGrid(Bag _bag)
	{
		this.bag = _bag;
	}

	public ItemStack[] GetItemStack()
	{
		return this.bag.GetSlots();
	}
}
