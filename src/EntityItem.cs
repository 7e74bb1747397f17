/// <summary>A stack of items lying in the world, as a player dropped it.</summary>
public class EntityItem : Entity
{
	public ItemStack itemStack;
}
