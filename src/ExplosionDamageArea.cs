/*
 * A Unity trigger component that runs its buff actions on each living entity whose collider enters
 * the trigger. On clients the component is switched off in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionDamageArea : MonoBehaviour
{
	private void Awake()
	{
		if (!Steam.Network.IsServer)
		{
			base.enabled = false;
		}
	}

	/// <summary>
	/// Returns null for item colliders, for tags not starting with "E_", and for missing or dead
	/// entities. Otherwise it resolves the entity through the hit root.
	/// </summary>
	private Entity FindEntityFromCollider(Collider _hitCollider)
	{
		Transform transform = _hitCollider.transform;
		if (!transform.tag.StartsWith("E_") && !transform.CompareTag("Item"))
		{
			return null;
		}
		if (transform.CompareTag("Item"))
		{
			return null;
		}
		Transform transform2 = null;
		if (transform.tag.StartsWith("E_"))
		{
			transform2 = GameUtils.GetHitRootTransform(transform.tag, transform);
		}
		EntityAlive entityAlive = (transform2 != null) ? transform2.GetComponent<EntityAlive>() : null;
		if (entityAlive == null || entityAlive.IsDead())
		{
			return null;
		}
		return entityAlive;
	}

	private void OnTriggerEnter(Collider other)
	{
		EntityAlive entityAlive = this.FindEntityFromCollider(other) as EntityAlive;
		if (entityAlive == null)
		{
			return;
		}
		if (this.BuffActions != null)
		{
			for (int i = 0; i < this.BuffActions.Count; i++)
			{
				MultiBuffClassAction multiBuffClassAction = this.BuffActions[i];
				// Every action runs at its full chance against the torso and is credited to
				// InitiatorEntityId.
				multiBuffClassAction.Execute(this.InitiatorEntityId, entityAlive, false, EnumBodyPartHit.Torso, null);
			}
		}
	}

	/// <summary>
	/// Stays -1 unless the creator sets an initiator.
	/// </summary>
	public int InitiatorEntityId = -1;

	public List<MultiBuffClassAction> BuffActions;
}
