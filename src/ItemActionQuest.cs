/// <summary>A quest note: reading it offers the quest it names.</summary>
public class ItemActionQuest : ItemAction
{
	public string QuestGiven = string.Empty;

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		_props.Values.TryGetValue(_prefix + "QuestGiven", out this.QuestGiven);
	}

	/// <summary>On release the reading player's quest offer window opens with the quest, beside the window the note was read in.</summary>
	public override void ExecuteAction(ItemActionData _actionData, bool _bReleased)
	{
		EntityPlayerLocal player = _actionData.holdingEntity as EntityPlayerLocal;
		if (!_bReleased || player == null)
		{
			return;
		}
		XUi xui = LocalPlayerUI.GetUIForPlayer(player).xui;
		xui.FindWindowGroupByName("questOfferWindowGroup").GetChildByType<XUiC_QuestOfferWindow>().Quest = QuestClass.CreateQuest(this.QuestGiven);
		xui.playerUI.windowManager.Open("questOfferWindowGroup", false);
	}
}
