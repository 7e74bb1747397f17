/*
 * Fills a fixed set of objective rows from a quest. Setting Quest only flags a change. The next
 * Update assigns the objectives whose phase is not past the current phase to rows in order and
 * clears the rows left over. It clears every row when there is no quest, then runs base.Update.
 * SetIsTracker marks this list and each of its rows for tracker display.
 */
using System.Collections.Generic;

public class XUiC_QuestObjectiveList : XUiController
{
	private Quest quest;

	private bool bObjectivesChanged;

	private List<XUiController> objectiveEntries = new List<XUiController>();

	private bool isTracker;

	public void SetIsTracker()
	{
		isTracker = true;
		for (int i = 0; i < objectiveEntries.Count; i++)
		{
			((XUiC_QuestObjectiveEntry)objectiveEntries[i]).SetIsTracker();
		}
	}

	public Quest Quest
	{
		get
		{
			return quest;
		}
		set
		{
			quest = value;
			bObjectivesChanged = true;
		}
	}

	public override void Init()
	{
		base.Init();
		// Null results are skipped, so rows keep the order returned by GetChildrenByType.
		XUiController[] childrenByType = GetChildrenByType<XUiC_QuestObjectiveEntry>();
		for (int i = 0; i < childrenByType.Length; i++)
		{
			if (childrenByType[i] != null)
			{
				objectiveEntries.Add(childrenByType[i]);
			}
		}
	}

	public override void Update(float _dt)
	{
		if (bObjectivesChanged)
		{
			if (quest != null)
			{
				int count = objectiveEntries.Count;
				int count2 = quest.Objectives.Count;
				int num = 0;
				for (int i = 0; i < count2; i++)
				{
					// Objectives from later phases are skipped, so num counts only shown rows and
					// can fall behind i; objectives past the last row are not shown.
					if (quest.Objectives[i].Phase > quest.CurrentPhase || num >= count)
					{
						continue;
					}
					if (objectiveEntries[num] is XUiC_QuestObjectiveEntry)
					{
						if (i < count2)
						{
							((XUiC_QuestObjectiveEntry)objectiveEntries[num]).Objective = quest.Objectives[i];
						}
						else
						{
							((XUiC_QuestObjectiveEntry)objectiveEntries[num]).Objective = null;
						}
					}
					num++;
				}
				// For example, with 3 rows, objective phases 1, 2, 1, 3 and current phase 1, rows
				// 0 and 1 get objectives 0 and 2, and row 2 is cleared here.
				if (num < count)
				{
					for (int j = num; j < count; j++)
					{
						if (objectiveEntries[j] is XUiC_QuestObjectiveEntry)
						{
							((XUiC_QuestObjectiveEntry)objectiveEntries[j]).Objective = null;
						}
					}
				}
			}
			else
			{
				int j2 = objectiveEntries.Count;
				for (int k = 0; k < j2; k++)
				{
					if (objectiveEntries[k] is XUiC_QuestObjectiveEntry)
					{
						((XUiC_QuestObjectiveEntry)objectiveEntries[k]).Objective = null;
					}
				}
			}
			bObjectivesChanged = false;
		}
		base.Update(_dt);
	}
}
