/// <summary>Raises the user's named skills one level each.</summary>
public class ItemActionGainSkill : ItemAction
{
	public string[] SkillsToGain = new string[0];

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		this.SkillsToGain = ItemAction.ReadList(_props, _prefix + "Skills_to_gain");
	}
}
