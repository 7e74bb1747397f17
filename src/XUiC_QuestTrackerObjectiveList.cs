/// <summary>The objective list of the HUD's quest tracker: its rows show the tracked quest's objectives as tracker rows.</summary>
public class XUiC_QuestTrackerObjectiveList : XUiC_QuestObjectiveList
{
	public override void Init()
	{
		base.Init();
		this.SetIsTracker();
	}
}
