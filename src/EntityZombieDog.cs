/// <summary>A zombie dog: an enemy animal that counts as a zombie.</summary>
public class EntityZombieDog : EntityEnemyAnimal
{
}
