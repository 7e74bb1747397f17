/*
 * Each frame, sweeps a sphere along the path the object moved since the last sweep and, on hitting
 * anything in layer mask 65536, disables itself and ragdolls the root's Entity with zero impulse.
 * Start takes the sphere's radius and offset from the attached collider, and OnEnable sets the
 * starting point.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class RagdollWhenHit : RootTransformRefEntity
{
	private Entity OwnerEntity
	{
		get
		{
			// The lookup is cached once found; while RootTransform is null it returns null and
			// retries on the next access.
			if (this.ownerEntity == null && this.RootTransform != null)
			{
				this.ownerEntity = this.RootTransform.GetComponent<Entity>();
			}
			return this.ownerEntity;
		}
	}

	protected override void Start()
	{
		base.Start();
		// Capsule wins over sphere, and sphere over box; with none of these attached, the box
		// branch reads a null component.
		CapsuleCollider component = base.GetComponent<CapsuleCollider>();
		if (component != null)
		{
			this.castRadius = component.radius;
			this.colliderCenter = component.center;
			return;
		}
		SphereCollider component2 = base.GetComponent<SphereCollider>();
		if (component2 != null)
		{
			this.castRadius = component2.radius;
			this.colliderCenter = component2.center;
			return;
		}
		BoxCollider component3 = base.GetComponent<BoxCollider>();
		// Half the box's largest full edge length becomes the radius; size (1, 2, 0.5) gives 1.
		this.castRadius = Mathf.Max(new float[]
		{
			component3.size.x,
			component3.size.y,
			component3.size.z
		}) * 0.5f;
		this.colliderCenter = component3.center;
	}

	private void OnEnable()
	{
		// Restarting from here keeps a re-enabled component from sweeping across ground covered
		// while disabled.
		this.lastPosition = base.transform.position;
	}

	private void LateUpdate()
	{
		Vector3 vector = base.transform.position - this.lastPosition;
		// Moves under about 0.032 units leave lastPosition unchanged, so small steps add up until
		// they pass the threshold.
		if (vector.sqrMagnitude > 0.001f)
		{
			float num = vector.magnitude;
			vector.Normalize();
			RaycastHit raycastHit;
			if (Physics.SphereCast(this.lastPosition + this.colliderCenter, this.castRadius, vector, out raycastHit, num, 65536))
			{
				// It turns off even when no Entity is found, so at most one hit is handled per
				// enable.
				base.enabled = false;
				if (this.OwnerEntity != null)
				{
					DamageResponse damageResponse = DamageResponse.New(false);
					damageResponse.ImpulseScale = 0f;
					this.OwnerEntity.emodel.DoRagdoll(damageResponse);
					return;
				}
			}
			else
			{
				this.lastPosition = base.transform.position;
			}
		}
	}

	private Entity ownerEntity;

	private SphereCollider sphereCollider;

	private BoxCollider boxCollider;

	private CapsuleCollider capsuleCollider;

	private bool flag;

	private Vector3 lastPosition;

	private Vector3 colliderCenter;

	private float castRadius;
}
