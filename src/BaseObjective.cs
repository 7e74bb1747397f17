/// <summary>
/// One objective of a quest. Objectives of a higher phase follow those of a lower one. While its
/// quest is active an objective listens (AddHooks) to the quest events that can complete it.
/// </summary>
public class BaseObjective
{
	public string ID;

	public string Value;

	public bool Optional;

	public byte Phase;

	public Quest OwnerQuest;

	public bool Complete;

	/// <summary>Called each tick while the objective is registered for updates.</summary>
	public virtual void Update(float _deltaTime)
	{
	}

	public virtual void AddHooks()
	{
	}

	public virtual void RemoveHooks()
	{
	}

	/// <summary>A copy for a quest a player holds, not yet complete.</summary>
	public BaseObjective Clone()
	{
		BaseObjective copy = (BaseObjective)this.MemberwiseClone();
		copy.Complete = false;
		return copy;
	}
}
