/// <summary>A stack of items lying in the world, as a player dropped it.</summary>
public class EntityItem : Entity
{
	public ItemStack itemStack;

	private bool isDead;

	public override bool IsDead()
	{
		return this.isDead;
	}

	/// <summary>A blast hit it: the items are destroyed.</summary>
	public void OnDamagedByExplosion()
	{
		if (this.itemStack != null)
		{
			this.itemStack.Clear();
		}
	}

	/// <summary>It is gone: the world lets it go.</summary>
	public void SetDead()
	{
		this.isDead = true;
		World world = GameManager.Instance.World;
		if (world != null)
		{
			world.RemoveEntity(this.entityId, EnumRemoveEntityReason.Killed);
		}
	}
}
