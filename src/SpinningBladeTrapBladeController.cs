using UnityEngine;

/// <summary>
/// The blade of a spinning blade trap: while it spins, each living entity that comes into its trigger
/// takes the block's EntityDamage, and the trap takes SelfDamage through its controller.
/// </summary>
public class SpinningBladeTrapBladeController : MonoBehaviour
{
	public bool IsOn;

	private int entityDamage;

	private float selfDamage;

	public void Init(DynamicProperties _properties)
	{
		this.entityDamage = _properties.Contains("EntityDamage") ? (int)_properties.GetFloat("EntityDamage") : 0;
		this.selfDamage = _properties.Contains("SelfDamage") ? _properties.GetFloat("SelfDamage") : 0f;
	}

	private void OnTriggerEnter(Collider _other)
	{
		if (!this.IsOn || !_other.tag.StartsWith("E_"))
		{
			return;
		}
		Transform root = GameUtils.GetHitRootTransform(_other.tag, _other.transform);
		EntityAlive entity = root == null ? null : root.GetComponent<EntityAlive>();
		if (entity == null || entity.IsDead())
		{
			return;
		}
		entity.DamageEntity(new DamageSource(EnumDamageSourceType.BlockDamage, _other.transform.position - this.transform.position), this.entityDamage, false, 1f);
		this.GetComponentInParent<SpinningBladeTrapController>().DamageSelf(this.selfDamage);
	}
}
