/// <summary>Reading a book: on release it unlocks its recipes and raises its skills one level.</summary>
public class ItemActionLearnRecipe : ItemAction
{
	public string[] RecipesToLearn = new string[0];

	public string[] SkillsToGain = new string[0];

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		// A missing property reads as an empty list, so the loops below then do nothing.
		this.RecipesToLearn = ItemAction.ReadList(_props, _prefix + "Recipes_to_learn");
		this.SkillsToGain = ItemAction.ReadList(_props, _prefix + "Skills_to_gain");
	}

	public override void ExecuteAction(ItemActionData _actionData, bool _bReleased)
	{
		// Only a player holding the book learns from it, and only on release; a press, or any
		// other holder, does nothing.
		EntityPlayer player = _actionData.holdingEntity as EntityPlayer;
		if (!_bReleased || player == null)
		{
			return;
		}
		foreach (string recipe in this.RecipesToLearn)
		{
			CraftingManager.LockRecipe(recipe, false);
		}
		foreach (string skillName in this.SkillsToGain)
		{
			Skill skill = player.Skills.GetSkillByName(skillName);
			// Unknown skills are skipped and levels stop at MaxLevel: Level 4 of 5 becomes 5, and
			// Level 5 stays.
			if (skill != null && skill.Level < skill.MaxLevel)
			{
				skill.Level++;
			}
		}
	}
}
