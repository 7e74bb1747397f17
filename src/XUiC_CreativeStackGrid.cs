/// <summary>The creative menu's stacks: a page of the listed items, one item in each stack.</summary>
public class XUiC_CreativeStackGrid : XUiController
{
	private XUiC_CreativeStack[] stacks = new XUiC_CreativeStack[0];

	private ItemStack[] items = new ItemStack[0];

	private int page;

	/// <summary>How many stacks a page shows.</summary>
	public int Length
	{
		get
		{
			return this.stacks.Length;
		}
	}

	public int Page
	{
		get
		{
			return this.page;
		}
		set
		{
			this.page = value;
			this.showPage();
		}
	}

	public override void Init()
	{
		base.Init();
		this.stacks = this.GetChildrenByType<XUiC_CreativeStack>();
	}

	public void SetSlots(ItemStack[] _items)
	{
		this.items = _items;
		this.showPage();
	}

	private void showPage()
	{
		for (int i = 0; i < this.stacks.Length; i++)
		{
			int index = this.page * this.stacks.Length + i;
			this.stacks[i].ItemStack = index < this.items.Length ? this.items[index] : ItemStack.Empty.Clone();
			this.stacks[i].RefreshBindings(false);
		}
	}
}
