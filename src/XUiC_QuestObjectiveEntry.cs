/// <summary>A row of a quest's objective list: the objective it shows, blank without one.</summary>
public class XUiC_QuestObjectiveEntry : XUiController
{
	private BaseObjective objective;

	private bool isTracker;

	public BaseObjective Objective
	{
		get
		{
			return this.objective;
		}
		set
		{
			this.objective = value;
			this.RefreshBindings(true);
		}
	}

	/// <summary>The row belongs to the HUD's quest tracker.</summary>
	public void SetIsTracker()
	{
		this.isTracker = true;
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		switch (binding.FieldName)
		{
		case "objectivedescription":
			value = this.objective == null ? string.Empty : (this.objective.ID + " " + this.objective.Value).Trim();
			return true;
		case "objectivecomplete":
			value = (this.objective != null && this.objective.Complete).ToString();
			return true;
		case "istracker":
			value = this.isTracker.ToString();
			return true;
		default:
			return false;
		}
	}
}
