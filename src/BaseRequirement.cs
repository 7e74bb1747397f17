/// <summary>
/// A condition a quest must meet, with the text that describes it.
/// </summary>
public abstract class BaseRequirement
{
	public string ID;

	public string Value;

	public string Description;

	public Quest OwnerQuest;

	public virtual void SetupRequirement()
	{
	}

	public virtual bool CheckRequirement()
	{
		return true;
	}

	public abstract BaseRequirement Clone();
}
