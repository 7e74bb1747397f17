/// <summary>Events the UI listens to from the game, such as a skill gaining experience.</summary>
public class XUiEventManager
{
	public static readonly XUiEventManager Instance = new XUiEventManager();

	public delegate void XUiEvent_SkillExperienceAdded(Skill _skill, int _amount);

	public event XUiEventManager.XUiEvent_SkillExperienceAdded OnSkillExperienceAdded;

	public void SkillExperienceAdded(Skill _skill, int _amount)
	{
		if (this.OnSkillExperienceAdded != null)
		{
			this.OnSkillExperienceAdded(_skill, _amount);
		}
	}
}
