/// <summary>
/// Shows the selected quest's title, subtitle, difficulty and requirements through bindings, and
/// passes that quest to a child objective list. SetQuest receives a list row; its quest goes
/// through CurrentQuest, whose setter resolves the QuestClass and forces a full binding refresh.
/// Colour placeholders in the requirements text are replaced with hex colours, which the reqcolor
/// and failcolor attributes can set.
/// </summary>
public class XUiC_QuestObjectivesWindow : XUiController
{
	private XUiC_QuestEntry questEntry;

	private XUiC_QuestObjectiveList questObjective;

	private QuestClass currentQuestClass;

	private Quest currentQuest;

	/// <summary>
	/// These hex strings replace the colour placeholders in the requirements text unless the
	/// attributes override them.
	/// </summary>
	private string requirementsColor = "FFFFFF";

	private string failedRequirementsColor = "FF0000";

	public Quest CurrentQuest
	{
		get
		{
			return currentQuest;
		}
		set
		{
			currentQuest = value;
			currentQuestClass = ((value == null) ? null : QuestClass.GetQuest(value.ID));
			RefreshBindings(_forceAll: true);
		}
	}

	public override void Init()
	{
		base.Init();
		questObjective = this.GetChildByType<XUiC_QuestObjectiveList>();
	}

	public override void OnOpen()
	{
		base.OnOpen();
		RefreshBindings();
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		switch (binding.FieldName)
		{
		case "label_title":
			value = ((currentQuest == null) ? string.Empty : currentQuestClass.Name);
			return true;
		case "label_subtitle":
			value = ((currentQuest == null) ? string.Empty : currentQuestClass.SubTitle);
			return true;
		case "difficulty":
			value = ((currentQuest == null) ? string.Empty : currentQuestClass.Difficulty);
			return true;
		case "has_quest":
			value = (currentQuest != null).ToString();
			return true;
		case "no_quest":
			value = (currentQuest == null).ToString();
			return true;
		case "has_requirements":
			value = ((currentQuest == null) ? "false" : (currentQuest.Requirements.Count > 0).ToString());
			return true;
		case "requirements":
			// "[$reqc]" becomes the requirements colour and "[$failreqc]" becomes the failed
			// colour.
			value = ((currentQuest == null) ? string.Empty : currentQuest.RequirementsString.Replace("[$reqc]", requirementsColor).Replace("[$failreqc]", failedRequirementsColor));
			return true;
		case "requirements_title":
			value = Localization.Get("xuiQuestRequirements");
			return true;
		default:
			return false;
		}
	}

	public override bool ParseAttribute(string name, string value, XUiController _parent)
	{
		// Base attributes take precedence, so only names the base parser rejects reach reqcolor
		// and failcolor. Those are parsed as a colour and stored as hex.
		if (base.ParseAttribute(name, value, _parent))
		{
			return true;
		}
		switch (name)
		{
		case "reqcolor":
			requirementsColor = Utils.ColorToHex(Utils.ParseColor32(value));
			return true;
		case "failcolor":
			failedRequirementsColor = Utils.ColorToHex(Utils.ParseColor32(value));
			return true;
		default:
			return false;
		}
	}

	public void SetQuest(XUiC_QuestEntry questEntry)
	{
		this.questEntry = questEntry;
		// A null entry clears the displayed quest; the objective list receives a quest only when
		// an entry is passed.
		if (this.questEntry != null)
		{
			CurrentQuest = this.questEntry.Quest;
			questObjective.Quest = this.questEntry.Quest;
		}
		else
		{
			CurrentQuest = null;
		}
	}
}
