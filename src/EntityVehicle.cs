/// <summary>
/// A vehicle in the world: the vehicle of its class (vehicles.xml names it after the entity class),
/// its storage bag, the entity that rides it, and the player who has its window open.
/// </summary>
public class EntityVehicle : Entity
{
	public Bag bag = new Bag();

	/// <summary>The entity riding the vehicle; null while nobody rides it.</summary>
	public Entity AttachedEntities;

	/// <summary>The player who has the vehicle's window open, or null.</summary>
	public EntityPlayer InteractingPlayer;

	private Vehicle vehicle;

	public Vehicle GetVehicle()
	{
		return this.vehicle;
	}

	/// <summary>Makes the vehicle of the entity's class, with its parts.</summary>
	public void PopulatePartData()
	{
		this.vehicle = new Vehicle(EntityClass.list[this.entityClass].entityClassName);
	}

	public void SetIsInteracting(bool _interacting, EntityPlayer _player)
	{
		this.InteractingPlayer = _interacting ? _player : null;
	}
}
