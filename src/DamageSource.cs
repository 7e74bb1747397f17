using UnityEngine;

/// <summary>What did damage: the entity behind it (-1 for none).</summary>
public class DamageSource
{
	private int entityId;

	public DamageSource(EnumDamageSourceType _damageSource, int _entityId)
	{
		this.entityId = _entityId;
	}

	public DamageSource(EnumDamageSourceType _damageSource, Vector3 _direction) : this(_damageSource, -1)
	{
	}

	public int getEntityId()
	{
		return this.entityId;
	}
}
