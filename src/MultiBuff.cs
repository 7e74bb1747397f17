/// <summary>
/// A buff active on an entity, made from its buff class.
/// </summary>
public class MultiBuff : Buff
{
	public MultiBuffClass MultiBuffClass;

	/// <summary>Set while a buff that overrides this one is active on the entity.</summary>
	public bool IsOverriden;

	public string Name
	{
		get
		{
			return this.MultiBuffClass.Name;
		}
	}

	public string Description
	{
		get
		{
			return this.MultiBuffClass.Description;
		}
	}

	public MultiBuff(MultiBuffClass _class)
	{
		this.MultiBuffClass = _class;
	}
}
