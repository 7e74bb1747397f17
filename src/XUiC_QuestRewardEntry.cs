/// <summary>A row of a quest's reward list: the reward it shows, and whether it comes from a quest the first one chains into.</summary>
public class XUiC_QuestRewardEntry : XUiController
{
	private BaseReward reward;

	public bool ChainQuest;

	public BaseReward Reward
	{
		get
		{
			return this.reward;
		}
		set
		{
			this.reward = value;
			this.RefreshBindings(true);
		}
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		switch (binding.FieldName)
		{
		case "rewardid":
			value = this.reward == null ? string.Empty : this.reward.ID;
			return true;
		case "chainquest":
			value = (this.reward != null && this.ChainQuest).ToString();
			return true;
		default:
			return false;
		}
	}
}
