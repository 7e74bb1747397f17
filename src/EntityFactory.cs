using System;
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
        return create(_et, _pos, EntityClass.list[_et].bIsEnemyEntity ? typeof(EntityEnemy) : typeof(EntityAlive));
    }

    /// <summary>
    /// The entity the data describes, with its id. A player's entity (one that belongs to a player) is
    /// the local player where that player plays: on a machine that is no dedicated server and to which
    /// the player is not a connected client; elsewhere it is an EntityPlayer.
    /// </summary>
    public static Entity CreateEntity(EntityCreationData _ecd)
    {
        Entity entity;
        if (_ecd.belongsPlayerId == -1)
        {
            entity = CreateEntity(_ecd.entityClass, _ecd.pos);
        }
        else
        {
            bool remote = GameManager.IsDedicatedServer || ConnectionManager.Instance.Clients.ByEntityId(_ecd.belongsPlayerId) != null;
            entity = create(_ecd.entityClass, _ecd.pos, remote ? typeof(EntityPlayer) : typeof(EntityPlayerLocal));
        }
        entity.entityId = _ecd.id;
        entity.rotation = _ecd.rot;
        return entity;
    }

    private static Entity create(int _et, Vector3 _pos, Type _type)
    {
        EntityClass entityClass = EntityClass.list[_et];
        GameObject go = new GameObject(entityClass.entityClassName);
        if (entityClass.UMARace != null)
        {
            // An entity whose model UMA builds: its model object and the model component.
            new GameObject("Model").transform.SetParent(go.transform, false);
            go.AddComponent<EModelAnimalUMA>();
        }
        Entity entity = (Entity)go.AddComponent(_type);
        entity.entityClass = _et;
        entity.position = _pos;
        EModelStandard emodel = go.GetComponent<EModelStandard>();
        if (emodel != null)
        {
            entity.emodel = emodel;
            emodel.Init(GameManager.Instance.World, entity);
        }
        if (entity is EntityPlayerLocal)
        {
            // What the local player's prefab holds: the camera the player looks through, which
            // hears for the player, and the component that sets the player's cameras up.
            GameObject eyes = new GameObject("Camera");
            eyes.tag = "MainCamera";
            eyes.transform.SetParent(go.transform, false);
            ((EntityPlayerLocal)entity).playerCamera = eyes.AddComponent<Camera>();
            eyes.AddComponent<AudioListener>();
            go.AddComponent<LocalPlayer>();
        }
        return entity;
    }
}
