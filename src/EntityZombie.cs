/// <summary>A zombie.</summary>
public class EntityZombie : EntityEnemy
{
}
