/// <summary>A buff an item or explosion gives: to its user, or as a debuff to its target, with its chance.</summary>
public class MultiBuffClassAction
{
	public MultiBuffClass Class;

	public bool IsDebuffAction;

	public float Chance = 1f;
}
