/// <summary>A quest note: reading it offers the quest it names.</summary>
public class ItemActionQuest : ItemAction
{
	public string QuestGiven = string.Empty;

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		_props.Values.TryGetValue(_prefix + "QuestGiven", out this.QuestGiven);
	}
}
