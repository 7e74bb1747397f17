/// <summary>
/// A buff active on an entity, made from its buff class.
/// </summary>
public class MultiBuff : Buff
{
	public MultiBuffClass MultiBuffClass;

	public MultiBuff(MultiBuffClass _class)
	{
		this.MultiBuffClass = _class;
	}
}
