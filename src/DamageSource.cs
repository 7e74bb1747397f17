using UnityEngine;

/// <summary>What did damage: the kind of source, the entity behind it (-1 for none) and the direction it came from.</summary>
public class DamageSource
{
	public EnumDamageSourceType damageSource;

	public Vector3 direction;

	private int entityId;

	public DamageSource(EnumDamageSourceType _damageSource, int _entityId) : this(_damageSource, _entityId, Vector3.zero)
	{
	}

	public DamageSource(EnumDamageSourceType _damageSource, Vector3 _direction) : this(_damageSource, -1, _direction)
	{
	}

	protected DamageSource(EnumDamageSourceType _damageSource, int _entityId, Vector3 _direction)
	{
		this.damageSource = _damageSource;
		this.entityId = _entityId;
		this.direction = _direction;
	}

	public int getEntityId()
	{
		return this.entityId;
	}
}
