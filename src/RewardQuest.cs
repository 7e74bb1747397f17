/// <summary>
/// Chains into the quest that ID names.
/// </summary>
public class RewardQuest : BaseReward
{
}
