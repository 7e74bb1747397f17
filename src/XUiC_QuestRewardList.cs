/*
 * Fills a fixed set of reward entry slots with the completion rewards of a quest and of every
 * quest it chains to. Setting Quest only marks the list dirty. The next Update walks the chain and
 * collects the visible rewards. It then assigns them in order to the slots found at Init and
 * clears the slots beyond the reward count.
 */
using System.Collections.Generic;

public class XUiC_QuestRewardList : XUiController
{
	private Quest quest;

	private bool isDirty;

	private List<XUiController> itemList = new List<XUiController>();

	public Quest Quest
	{
		get
		{
			return quest;
		}
		set
		{
			quest = value;
			isDirty = true;
		}
	}

	public override void Init()
	{
		base.Init();
		XUiController[] childrenByType = GetChildrenByType<XUiC_QuestRewardEntry>();
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i] != null)
			{
				itemList.Add(childrenByType[i]);
			}
		}
	}

	public override void Update(float _dt)
	{
		if (isDirty)
		{
			if (quest != null)
			{
				List<BaseReward> list = new List<BaseReward>();
				// Walks the chain: a RewardQuest names the next quest, which is created fresh, and
				// the walk stops at a quest with none. If one quest holds several RewardQuest
				// entries, the last one wins.
				Quest quest = this.quest;
				while (quest != null)
				{
					Quest quest2 = null;
					for (int i = 0; i < quest.Rewards.Count; i++)
					{
						if (quest.Rewards[i] is RewardQuest)
						{
							quest2 = QuestClass.CreateQuest(quest.Rewards[i].ID);
						}
						// Chain-link rewards are listed only for the selected quest, so later
						// quests add only their other rewards. For example, A chaining to B lists
						// A's rewards including the link, then B's rewards without its link.
						if (!quest.Rewards[i].HiddenReward && quest.Rewards[i].ReceiveStage == BaseReward.ReceiveStages.QuestCompletion && (quest == this.quest || !(quest.Rewards[i] is RewardQuest)))
						{
							list.Add(quest.Rewards[i]);
						}
					}
					quest = quest2;
				}
				int count = itemList.Count;
				int count2 = list.Count;
				int num = 0;
				for (int j = 0; j < count; j++)
				{
					if (!(itemList[num] is XUiC_QuestRewardEntry))
					{
						continue;
					}
					if (j < count2)
					{
						((XUiC_QuestRewardEntry)itemList[num]).Reward = list[j];
						((XUiC_QuestRewardEntry)itemList[num]).ChainQuest = list[j].OwnerQuest != this.quest;
						num++;
						continue;
					}
					((XUiC_QuestRewardEntry)itemList[num]).Reward = null;
					num++;
				}
			}
			else
			{
				for (int num2 = itemList.Count, k = 0; k < num2; k++)
				{
					if (itemList[k] is XUiC_QuestRewardEntry)
					{
						((XUiC_QuestRewardEntry)itemList[k]).Reward = null;
					}
				}
			}
			isDirty = false;
		}
		base.Update(_dt);
	}
}
