/// <summary>
/// One slot of a stack grid (backpack, toolbelt, loot...): it shows a stack, and a change of its
/// stack goes to the grid, which keeps the slots' owner up to date. Locks keep the slot from being
/// used while an item in it is in use (hidden) or offered as a quest.
/// </summary>
public class XUiC_ItemStack : XUiController
{
	public enum StackLocationTypes
	{
		Backpack,
		ToolBelt,
		LootContainer,
		Equipment,
		Creative,
		Vehicle,
		Workstation,
		Merge
	}

	private ItemStack itemStack = ItemStack.Empty.Clone();

	public StackLocationTypes StackLocation;

	public int SlotNumber;

	public bool IsDragAndDrop;

	public bool HiddenLock;

	public bool QuestLock;

	public event XUiEvent_SlotChangedEventHandler SlotChangedEvent;

	public ItemStack ItemStack
	{
		get
		{
			return this.itemStack;
		}
		set
		{
			this.itemStack = value;
			if (this.SlotChangedEvent != null)
			{
				this.SlotChangedEvent(this.SlotNumber, value);
			}
			this.RefreshBindings(false);
		}
	}
}
