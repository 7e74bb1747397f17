/// <summary>An animal that attacks players.</summary>
public class EntityEnemyAnimal : EntityEnemy
{
}
