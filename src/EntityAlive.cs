/// <summary>
/// An entity that lives and dies: players, zombies, animals.
/// </summary>
public class EntityAlive : Entity
{
}
