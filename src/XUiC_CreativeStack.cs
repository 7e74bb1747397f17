/// <summary>
/// A stack of the creative menu's list: any item, to take as many as wanted. A press picks up a
/// full stack of it to drag, or with SimpleClick puts it straight into the player's inventory.
/// </summary>
public class XUiC_CreativeStack : XUiController
{
	public ItemStack ItemStack = ItemStack.Empty.Clone();

	public bool SimpleClick;

	protected override void OnPressed(int _mouseButton)
	{
		if (this.ItemStack.IsEmpty())
		{
			return;
		}
		if (this.SimpleClick)
		{
			this.xui.PlayerInventory.AddItem(this.ItemStack.Clone(), true);
		}
		else
		{
			this.xui.dragAndDrop.CurrentStack = this.ItemStack.Clone();
		}
	}
}
