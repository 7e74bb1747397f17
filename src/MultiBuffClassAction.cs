using UnityEngine;

/// <summary>
/// Gives a buff with a chance: a debuff to the entity acted on, else a buff to the one acting.
/// </summary>
public class MultiBuffClassAction
{
	public MultiBuffClass Class;

	/// <summary>0 to 1.</summary>
	public float Chance;

	public bool IsDebuffAction;

	public MultiBuffClassAction(MultiBuffClass _class, float _chance, bool _isDebuffAction)
	{
		this.Class = _class;
		this.Chance = _chance;
		this.IsDebuffAction = _isDebuffAction;
	}

	/// <summary>With its chance, the buff becomes active on the target (a debuff) or on the initiator, and shows among that entity's notifications.</summary>
	public void Execute(int _initiatorId, EntityAlive _target, bool _isCritical, EnumBodyPartHit _bodyPart, string _context)
	{
		EntityAlive entity = this.IsDebuffAction ? _target : GameManager.Instance.World.GetEntity(_initiatorId) as EntityAlive;
		if (entity == null || Random.value >= this.Chance)
		{
			return;
		}
		MultiBuff buff = new MultiBuff(this.Class);
		entity.Stats.Buffs.Add(buff);
		entity.Stats.Notifications.Add(new EntityUINotification { Buff = buff });
	}
}
