/// <summary>What did damage: the kind of source and the entity behind it (-1 for none).</summary>
public class DamageSource
{
	public EnumDamageSourceType damageSource;

	private int entityId;

	public DamageSource(EnumDamageSourceType _damageSource, int _entityId)
	{
		this.damageSource = _damageSource;
		this.entityId = _entityId;
	}

	public int getEntityId()
	{
		return this.entityId;
	}
}
