/// <summary>
/// One objective of a quest. Objectives of a higher phase follow those of a lower one.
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
}
