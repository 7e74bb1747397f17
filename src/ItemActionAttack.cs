using UnityEngine;

/// <summary>
/// Hitting with the item: the damage it does to entities and to blocks, lowered by its wear, and
/// the ammunition it takes. Pressing swings along the holder's look within the action's range and
/// damages the entity the swing meets, else the first block that blocks movement.
/// </summary>
public class ItemActionAttack : ItemAction
{
	public string[] MagazineItemNames;

	public int[] MagazineItemRayCount;

	protected float damageEntity;

	protected float damageBlock;

	protected string soundStart = string.Empty;

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		base.ReadFrom(_props, _prefix);
		this.damageEntity = ItemAction.ReadFloat(_props, _prefix + "DamageEntity");
		this.damageBlock = ItemAction.ReadFloat(_props, _prefix + "DamageBlock");
		this.MagazineItemNames = ItemAction.ReadList(_props, _prefix + "Magazine_items");
		_props.Values.TryGetValue(_prefix + "Sound_start", out this.soundStart);
		this.soundStart = this.soundStart ?? string.Empty;
	}

	/// <summary>The item's damage to an entity; an item fired (ammunition) adds its own in its class.</summary>
	public float GetDamageEntity(ItemValue _itemValue, EntityAlive _holder, ItemValue _launcher)
	{
		return this.damageEntity;
	}

	public float GetDamageBlock(ItemValue _itemValue, EntityAlive _holder, ItemValue _launcher)
	{
		return this.damageBlock;
	}

	/// <summary>Damage falls off as the item wears: it keeps half at no durability left.</summary>
	public static float DegradationModifier(float _damage, float _durabilityLeft)
	{
		return _damage * (0.5f + 0.5f * _durabilityLeft);
	}

	public string GetSoundStart()
	{
		return this.soundStart;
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
