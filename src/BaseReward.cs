/// <summary>
/// One reward of a quest, and when the player is told of it.
/// </summary>
public class BaseReward
{
	public enum ReceiveStages
	{
		QuestCompletion,
		QuestStart,
		AfterCompleteNotification
	}

	public string ID;

	public string Value;

	public bool HiddenReward;

	public bool Optional;

	public ReceiveStages ReceiveStage = ReceiveStages.QuestCompletion;

	/// <summary>The quest that holds this copy of the reward.</summary>
	public Quest OwnerQuest;

	/// <summary>Applies the settings shared by every reward of its kind, once its attributes are read.</summary>
	public virtual void SetupGlobalRewardSettings()
	{
	}

	public BaseReward Clone()
	{
		return (BaseReward)this.MemberwiseClone();
	}
}
