/*
 * Works out an explosion's effect on blocks and on entities. AttackBlocks casts rays from the
 * block position in a grid of directions. Each ray spends power at every half-block step and
 * records pending damage, downgrades or air in ChangedBlockPositions without writing to the world.
 * AttackEntites gathers colliders inside EntityRadius and kills items. It hits zombies at once and
 * keeps only the largest hit for each other entity in a static dictionary, then applies those hits
 * and buffs and clears the dictionary. visitedBlockPositions belongs to the instance, so repeated
 * AttackBlocks calls on one instance share it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Explosion
{
	/// <summary>
	/// ChangedBlockPositions is public so callers can read and apply the results of AttackBlocks.
	/// </summary>
	public Explosion(World _world, int _clrIdx, Vector3 _worldPos, Vector3i _blockPos, ExplosionData _explosionData, int _entityId)
	{
		this.clrIdx = _clrIdx;
		this.worldPos = _worldPos;
		this.blockPos = _blockPos;
		this.ChangedBlockPositions = new Dictionary<Vector3i, BlockChangeInfo>();
		this.visitedBlockPositions = new HashSet<Vector3i>();
		this.world = _world;
		this.entityId = _entityId;
		this.explosionData = _explosionData;
	}

	public void AttackBlocks(int _playerThatInitiatedExplosion, ItemValue _itemValueExplosive)
	{
		// Without a chunk cluster no block is touched.
		ChunkCluster chunkCluster = this.world.ChunkClusters[this.clrIdx];
		if (chunkCluster == null)
		{
			return;
		}
		EntityPlayer entityPlayer = this.world.GetEntity(_playerThatInitiatedExplosion) as EntityPlayer;
		// Base block damage comes from the explosion data. It is replaced by the explosive item's
		// attribute value, adjusted by the player's skill, and truncated to int.
		int num = (int)this.explosionData.BlockDamage;
		if (_itemValueExplosive != null)
		{
			float v = AttributeBase.GetVal<AttributeBlockDamage>(_itemValueExplosive, num);
			if (entityPlayer != null)
			{
				entityPlayer.Skills.ModifyValue(Skill.Effects.BlockDamage, ref v, _itemValueExplosive.type, false);
			}
			num = (int)v;
		}
		int blockRadius = this.explosionData.BlockRadius;
		// Power lost per step. With damage 100 and radius 4 a ray loses 12.5 per step and lasts 8
		// steps of 0.5, which is 4 blocks, if nothing stops it sooner.
		float num2 = Utils.FastMax((float)num, 1f) / (float)(2 * blockRadius);
		if (num2 <= 0f)
		{
			return;
		}
		// When the origin is terrain with non-terrain above it, the rays start one block higher.
		if (Block.list[chunkCluster.GetBlock(this.blockPos).type].shape.IsTerrain() && !Block.list[chunkCluster.GetBlock(this.blockPos + Vector3i.up).type].shape.IsTerrain())
		{
			this.blockPos += Vector3i.up;
		}
		// Set once the origin block has been damaged, so the origin is hit by only one ray.
		bool flag = false;
		// There are (2r)³ rays; radius 4 gives 512.
		for (int i = 0; i < 2 * blockRadius; i++)
		{
			for (int j = 0; j < 2 * blockRadius; j++)
			{
				for (int k = 0; k < 2 * blockRadius; k++)
				{
					float num3 = (float)num;
					// Each axis maps i to 2i/(2r-1)-1, evenly from -1 to 1 and never 0. For r=4 that
					// gives -1, -0.71 ... 1 before normalizing; r=1 gives -1 and 1.
					Vector3 normalized = new Vector3(2f * i / (2f * blockRadius - 1f) - 1f, 2f * j / (2f * blockRadius - 1f) - 1f, 2f * k / (2f * blockRadius - 1f) - 1f).normalized;
					// Every ray starts at the centre of the origin block.
					Vector3 vector = this.blockPos.ToVector3() + new Vector3(0.5f, 0.5f, 0.5f);
					bool flag2 = false;
					// The step clause runs on every continue, so air, liquid and skipped blocks
					// still cost power and move the ray on.
					for (; !flag2 && num3 > 0.9f; vector += normalized * kExplosionStepSize, num3 -= num2)
					{
						Vector3i vector3i = World.worldToBlockPos(vector);
						// A block already hit by an earlier ray stops this ray, unless that block
						// has since turned to air.
						if (this.visitedBlockPositions.Contains(vector3i))
						{
							flag2 = true;
						}
						else
						{
							BlockValue block = chunkCluster.GetBlock(vector3i);
							// Air and liquids let the ray pass and take only the step cost.
							if (block.type == 0 || Block.list[block.type].blockMaterial.IsLiquid)
							{
								continue;
							}
							// The origin is left out of the visited set so that it does not stop
							// other rays.
							if (vector3i != this.blockPos)
							{
								this.visitedBlockPositions.Add(vector3i);
							}
							else
							{
								if (flag)
								{
									continue;
								}
								flag = true;
							}
							// A child cell of a multi-block is redirected to its parent, so damage
							// builds up on one entry.
							if (block.ischild)
							{
								vector3i = Block.list[block.type].multiBlockPos.GetParentPos(vector3i, block);
								block = this.world.GetBlock(vector3i);
							}
							BlockChangeInfo blockChangeInfo;
							// The first hit stores a copy of the current block; later rays change
							// that pending copy, so their damage adds up.
							if (!this.ChangedBlockPositions.TryGetValue(vector3i, out blockChangeInfo))
							{
								blockChangeInfo = new BlockChangeInfo(this.clrIdx, vector3i, block);
								this.ChangedBlockPositions[vector3i] = blockChangeInfo;
							}
							// A block already turned to air by an earlier ray lets this ray pass.
							if (blockChangeInfo.blockValue.type == 0)
							{
								continue;
							}
							float num4 = Block.list[blockChangeInfo.blockValue.type].GetResistance();
							float num5 = Block.list[blockChangeInfo.blockValue.type].GetHardness();
							// The land-protection modifier applies only in cluster 0. Inside a
							// trader area it is 100000, which rounds most hits to zero.
							float num6 = (this.clrIdx == 0) ? this.world.GetLandProtectionHardnessModifier(vector3i, null, null) : 1f;
							if (this.world.IsWithinTraderArea(vector3i))
							{
								num6 = 100000f;
							}
							int num7 = 0;
							if (num4 > 0.01f && num5 > 0f)
							{
								// Damage is power divided by hardness × resistance × modifier,
								// times the material category's multiplier, then rounded. Power
								// 60, hardness 2, resistance 1.5, modifier 1 and multiplier 1 give
								// 20.
								float num8 = num3 / (num5 * num4 * num6);
								num7 = Mathf.RoundToInt(num8 * ((this.explosionData.damageMultiplier == null) ? 1f : this.explosionData.damageMultiplier.Get(Block.list[blockChangeInfo.blockValue.type].blockMaterial.DamageCategory)));
							}
							else if (num6 > 0f)
							{
								// With negligible resistance or zero hardness, damage is MaxDamage
								// divided by the modifier, so with modifier 1 the block breaks in
								// one hit.
								num7 = Mathf.RoundToInt((float)Block.list[blockChangeInfo.blockValue.type].MaxDamage / num6);
							}
							else
							{
								num7 = 0;
							}
							// A hit that rounds to zero leaves the block alone and the ray goes
							// on.
							if (num7 <= 0)
							{
								continue;
							}
							// Damage past MaxDamage carries into the downgrade chain. With damage
							// 30 already, a hit of 90 and MaxDamage 100, 20 carries over.
							// MaxDamage is the pending block's, which a downgrade may have changed.
							if (num7 + blockChangeInfo.blockValue.damage >= Block.list[blockChangeInfo.blockValue.type].MaxDamage)
							{
								num7 = num7 + blockChangeInfo.blockValue.damage - Block.list[blockChangeInfo.blockValue.type].MaxDamage;
								if (blockChangeInfo.blockValue.type != 0)
								{
									// The destruction callback fires before any downgrade is
									// applied.
									Block.list[blockChangeInfo.blockValue.type].OnBlockDestroyedByExplosion(this.world, this.clrIdx, vector3i, blockChangeInfo.blockValue, this.entityId);
								}
								if (Block.list[blockChangeInfo.blockValue.type].DowngradeBlock.type != 0)
								{
									// Each stage takes the leftover as its damage, then subtracts
									// its own MaxDamage. A leftover of 20 with a stage MaxDamage
									// of 50 keeps that stage at damage 20. A leftover of 70 on a
									// last stage of 50 leaves 20 and becomes air.
									do
									{
										BlockValue blockValue = Block.list[blockChangeInfo.blockValue.type].DowngradeBlock;
										// Loot placeholders are resolved for each stage, and
										// rotation and meta carry over from the block being
										// replaced.
										blockValue = LootContainer.lootPlaceholderMap.Replace(blockValue, new System.Random());
										blockValue.rotation = blockChangeInfo.blockValue.rotation;
										blockValue.meta = blockChangeInfo.blockValue.meta;
										blockChangeInfo.blockValue = blockValue;
										blockChangeInfo.blockValue.damage = num7;
										num7 -= Block.list[blockChangeInfo.blockValue.type].MaxDamage;
									}
									while (num7 > 0 && Block.list[blockChangeInfo.blockValue.type].DowngradeBlock.type != 0);
									if (num7 >= 0)
									{
										blockChangeInfo.blockValue = BlockValue.Air;
										blockChangeInfo.blockValue.damage = 0;
									}
								}
								else
								{
									blockChangeInfo.blockValue = BlockValue.Air;
									blockChangeInfo.blockValue.damage = 0;
								}
								if (blockChangeInfo.blockValue.type == 0)
								{
									// An air position is removed from the visited set, so later
									// rays pass through it by way of the air check.
									this.visitedBlockPositions.Remove(vector3i);
								}
								// Breaking or downgrading a block uses up the rest of the ray's
								// power.
								num3 = 0f;
							}
							else
							{
								// Below MaxDamage the hit only adds to the stored damage.
								blockChangeInfo.blockValue.damage = num7 + blockChangeInfo.blockValue.damage;
							}
							// A block that is still solid stops the ray.
							if (blockChangeInfo.blockValue.type != 0)
							{
								flag2 = true;
							}
						}
					}
				}
			}
		}
	}

	public void AttackEntites(int _playerThatInitiatedExplosion)
	{
		// Collects colliders inside the EntityRadius sphere around worldPos, filtered by a layer
		// mask.
		Collider[] array = Physics.OverlapSphere(this.worldPos, (float)this.explosionData.EntityRadius, -538611717);
		foreach (Collider collider in array)
		{
			if (!(collider == null))
			{
				Transform transform = collider.transform;
				if (transform.tag.StartsWith("E_") || transform.CompareTag("Item"))
				{
					if (transform.CompareTag("Item"))
					{
						EntityItem entityItem = transform.GetComponent<EntityItem>();
						if (entityItem == null && transform.GetComponent<RootTransformRefEntity>() != null)
						{
							entityItem = transform.GetComponent<RootTransformRefEntity>().RootTransform.GetComponent<EntityItem>();
						}
						// The default entry marks the item as handled so its other colliders are
						// skipped. Its null entity means the final loop ignores it.
						if (entityItem != null && !entityItem.IsDead() && !Explosion.explosionAffectedEntries.ContainsKey(entityItem.entityId))
						{
							Explosion.explosionAffectedEntries.Add(entityItem.entityId, default(Explosion.ExplosionAffectedEntry));
							entityItem.OnDamagedByExplosion();
							entityItem.SetDead();
						}
					}
					else
					{
						Transform hitRootTransform = null;
						if (transform.tag.StartsWith("E_"))
						{
							// The hit root maps a body-part collider to the entity that owns it.
							hitRootTransform = GameUtils.GetHitRootTransform(transform.tag, transform);
						}
						EntityAlive entityAlive = (hitRootTransform != null) ? hitRootTransform.GetComponent<EntityAlive>() : null;
						if (!(entityAlive == null) && !entityAlive.IsDead())
						{
							Vector3 vector = transform.position - this.worldPos;
							float magnitude = vector.magnitude;
							vector.Normalize();
							// Damage is dealt only when the voxel raycast from the centre to the
							// collider hits nothing.
							if (!Voxel.Raycast(this.world, new Ray(this.worldPos, vector), magnitude, 65536, 66, 0f))
							{
								float d;
								// The collider's body-part tag picks the class multiplier; any
								// other tag uses the chest value.
								if (transform.CompareTag("Arms_R") || transform.CompareTag("Arms_L"))
								{
									d = EntityClass.list[entityAlive.entityClass].ArmsExplosionDamageMultiplier;
								}
								else if (transform.CompareTag("Leg_R") || transform.CompareTag("Leg_L"))
								{
									d = EntityClass.list[entityAlive.entityClass].LegsExplosionDamageMultiplier;
								}
								else if (transform.CompareTag("Head"))
								{
									d = EntityClass.list[entityAlive.entityClass].HeadExplosionDamageMultiplier;
								}
								else
								{
									d = EntityClass.list[entityAlive.entityClass].ChestExplosionDamageMultiplier;
								}
								// Falloff is linear. At distance 2 in radius 8 it is 0.75, so
								// EntityDamage 100 with multiplier 1 gives 75. At or beyond the
								// radius it is 0.
								float num = Utils.FastMax(1f - magnitude / (float)this.explosionData.EntityRadius, 0f);
								float num2 = this.explosionData.EntityDamage * num * d;
								// Hits below 1 are dropped.
								if (num2 >= 1f)
								{
									// Zombies are damaged for each collider at once, so one with
									// several colliders in range takes several hits. The buff
									// chance is scaled by falloff for the call and then restored.
									if (entityAlive is EntityZombie)
									{
										entityAlive.DamageEntity(new DamageSourceEntity(EnumDamageSourceType.Explosion, _playerThatInitiatedExplosion, vector, transform.name, Vector3.zero, Vector2.zero), (int)num2, false, 1f);
										if (this.explosionData.BuffActions != null)
										{
											for (int j = 0; j < this.explosionData.BuffActions.Count; j++)
											{
												MultiBuffClassAction multiBuffClassAction = this.explosionData.BuffActions[j];
												float chance = multiBuffClassAction.Chance;
												multiBuffClassAction.Chance *= num;
												multiBuffClassAction.Execute(_playerThatInitiatedExplosion, entityAlive, false, EnumBodyPartHit.Torso, null);
												multiBuffClassAction.Chance = chance;
											}
										}
									}
									else
									{
										Explosion.ExplosionAffectedEntry explosionAffectedEntry;
										// Other entities keep only the strongest hit among their
										// colliders.
										if (Explosion.explosionAffectedEntries.TryGetValue(entityAlive.entityId, out explosionAffectedEntry) && explosionAffectedEntry.damage >= num2)
										{
											continue;
										}
										Explosion.explosionAffectedEntries[entityAlive.entityId] = new Explosion.ExplosionAffectedEntry
										{
											entity = entityAlive,
											dir = vector,
											transform = transform,
											damage = num2,
											buffMultiplier = num
										};
									}
								}
							}
						}
					}
				}
			}
		}
		// Stored hits are applied after all colliders are scanned. Buffs apply only when the
		// entity's position is inside BuffsRadius, with the chance scaled by the stored falloff.
		foreach (Explosion.ExplosionAffectedEntry explosionAffectedEntry2 in Explosion.explosionAffectedEntries.Values)
		{
			if (!(explosionAffectedEntry2.entity == null))
			{
				explosionAffectedEntry2.entity.DamageEntity(new DamageSourceEntity(EnumDamageSourceType.Explosion, _playerThatInitiatedExplosion, explosionAffectedEntry2.dir, explosionAffectedEntry2.transform.name, Vector3.zero, Vector2.zero), (int)explosionAffectedEntry2.damage, false, 1f);
				if (this.explosionData.BuffActions != null && (explosionAffectedEntry2.entity.position - this.worldPos).magnitude < (float)this.explosionData.BuffsRadius)
				{
					for (int k = 0; k < this.explosionData.BuffActions.Count; k++)
					{
						MultiBuffClassAction multiBuffClassAction2 = this.explosionData.BuffActions[k];
						float chance2 = multiBuffClassAction2.Chance;
						multiBuffClassAction2.Chance *= explosionAffectedEntry2.buffMultiplier;
						multiBuffClassAction2.Execute(_playerThatInitiatedExplosion, explosionAffectedEntry2.entity, false, EnumBodyPartHit.Torso, null);
						multiBuffClassAction2.Chance = chance2;
					}
				}
			}
		}
		// The dictionary is static and shared by every explosion, so it must be empty before the
		// next call.
		Explosion.explosionAffectedEntries.Clear();
	}

	private World world;

	private Vector3 worldPos;

	private Vector3i blockPos;

	private Entity entity;

	private int entityId;

	private ExplosionData explosionData;

	private int clrIdx;

	public Dictionary<Vector3i, BlockChangeInfo> ChangedBlockPositions;

	private HashSet<Vector3i> visitedBlockPositions;

	/// <summary>
	/// Pending hits per entity id, filled and emptied within a single AttackEntites call.
	/// </summary>
	private static Dictionary<int, Explosion.ExplosionAffectedEntry> explosionAffectedEntries = new Dictionary<int, Explosion.ExplosionAffectedEntry>();

	/// <summary>
	/// Ray step in world units, so each block crossed costs about two steps of power.
	/// </summary>
	private const float kExplosionStepSize = 0.5f;

	/// <summary>
	/// The strongest pending hit on one entity, with its direction, body-part transform and falloff
	/// for scaling buffs.
	/// </summary>
	private struct ExplosionAffectedEntry
	{
		public EntityAlive entity;

		public float damage;

		public float buffMultiplier;

		public Vector3 dir;

		public Transform transform;
	}
}
