using System.Collections.Generic;

/// <summary>
/// What a blast does, from the "Explosion." properties of what explodes: its damage to blocks
/// (BlockDamage, RadiusBlocks) and to entities (EntityDamage, RadiusEntities), the buffs it gives
/// within RadiusBuffs (Buff: buff ids, comma separated), and its damage bonuses per material
/// (DamageBonus.&lt;category&gt;).
/// </summary>
public class ExplosionData
{
	public float BlockDamage;

	public int BlockRadius;

	public float EntityDamage;

	public int EntityRadius;

	public int BuffsRadius;

	public DamageMultiplier damageMultiplier;

	public List<MultiBuffClassAction> BuffActions;

	public ExplosionData(DynamicProperties _properties)
	{
		this.BlockDamage = ExplosionData.get(_properties, "BlockDamage");
		this.BlockRadius = (int)ExplosionData.get(_properties, "RadiusBlocks");
		this.EntityDamage = ExplosionData.get(_properties, "EntityDamage");
		this.EntityRadius = (int)ExplosionData.get(_properties, "RadiusEntities");
		this.BuffsRadius = (int)ExplosionData.get(_properties, "RadiusBuffs");
		this.damageMultiplier = new DamageMultiplier(_properties, "Explosion");
		string buffs;
		if (_properties.Values.TryGetValue("Explosion.Buff", out buffs))
		{
			this.BuffActions = new List<MultiBuffClassAction>();
			foreach (string id in buffs.Split(','))
			{
				this.BuffActions.Add(new MultiBuffClassAction(MultiBuffClass.FindClass(id.Trim()), 1f, true));
			}
		}
	}

	private static float get(DynamicProperties _properties, string _name)
	{
		return _properties.Contains("Explosion." + _name) ? _properties.GetFloat("Explosion." + _name) : 0f;
	}
}
