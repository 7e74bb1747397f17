/// <summary>An animal that does not attack.</summary>
public class EntityAnimal : EntityAlive
{
}
