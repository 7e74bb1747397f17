/// <summary>
/// Offers the quest of a quest note read from the player's items; the note's slot stays locked
/// meanwhile. Accepting takes the quest into the journal and uses the note up.
/// </summary>
public class XUiC_QuestOfferWindow : XUiController
{
	public XUiC_ItemStack ItemStackController;

	/// <summary>The quest the note offers.</summary>
	public Quest Quest;

	public override void Init()
	{
		base.Init();
		base.GetChildById("btnAccept").OnPress += this.BtnAccept_OnPress;
	}

	private void BtnAccept_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		QuestJournal journal = base.xui.playerUI.entityPlayer.QuestJournal;
		// A repeatable quest taken again replaces its finished run.
		journal.RemoveQuest(journal.FindQuest(this.Quest.ID));
		journal.AddQuest(this.Quest);
		ItemStack itemStack = this.ItemStackController.ItemStack.Clone();
		itemStack.count--;
		this.ItemStackController.ItemStack = itemStack.count > 0 ? itemStack : ItemStack.Empty.Clone();
		base.xui.playerUI.windowManager.Close(this.WindowGroup.ID);
	}

	public override void OnClose()
	{
		base.OnClose();
		this.ItemStackController.QuestLock = false;
	}
}
