using UnityEngine;

/// <summary>
/// Makes entities of the entity classes.
/// </summary>
public static class EntityFactory
{
    /// <summary>
    /// A new GameObject holding an entity of the class at _pos: an EntityEnemy for an enemy class,
    /// else an EntityAlive. The world takes it in through World.SpawnEntityInWorld.
    /// </summary>
    public static Entity CreateEntity(int _et, Vector3 _pos)
    {
        EntityClass entityClass = EntityClass.list[_et];
        GameObject go = new GameObject(entityClass.entityClassName);
        Entity entity = (Entity)go.AddComponent(entityClass.bIsEnemyEntity ? typeof(EntityEnemy) : typeof(EntityAlive));
        entity.entityClass = _et;
        entity.position = _pos;
        return entity;
    }
}
