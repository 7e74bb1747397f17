using UnityEngine;

/// <summary>
/// Hitting with the item: pressing swings along the holder's look within the action's range and
/// damages the entity the swing meets, else the first block that blocks movement.
/// </summary>
public class ItemActionAttack : ItemAction
{
	protected float damageEntity;

	protected float damageBlock;

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		base.ReadFrom(_props, _prefix);
		this.damageEntity = ItemAction.ReadFloat(_props, _prefix + "DamageEntity");
		this.damageBlock = ItemAction.ReadFloat(_props, _prefix + "DamageBlock");
	}

	public override void ExecuteAction(ItemActionData _actionData, bool _bReleased)
	{
		EntityAlive holder = _actionData.holdingEntity;
		if (_bReleased || holder.world == null)
		{
			return;
		}
		EntityAlive target = holder.GetTargetIfAttackedNow() as EntityAlive;
		if (target != null)
		{
			target.DamageEntity(new DamageSource(EnumDamageSourceType.Melee, holder.entityId), (int)this.damageEntity, false, 1f);
			return;
		}
		Ray ray = new Ray(holder.getHeadPosition(), holder.GetLookVector());
		if (Voxel.Raycast(holder.world, ray, this.Range, 65536, 0f))
		{
			holder.world.DamageBlock(Voxel.HitBlockPos, (int)this.damageBlock);
		}
	}
}
