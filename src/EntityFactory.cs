using System;
using UnityEngine;

/// <summary>
/// Makes entities of the entity classes.
/// </summary>
public static class EntityFactory
{
    /// <summary>
    /// A new GameObject holding an entity of the class at _pos: of the type its "Class" property
    /// names, else an EntityEnemy for an enemy class, else an EntityAlive. The world takes it in
    /// through World.SpawnEntityInWorld.
    /// </summary>
    public static Entity CreateEntity(int _et, Vector3 _pos)
    {
        string className;
        EntityClass entityClass = EntityClass.list[_et];
        Type type = entityClass.Properties.Values.TryGetValue("Class", out className) ? GetEntityType(className) : null;
        return create(_et, _pos, type ?? (entityClass.bIsEnemyEntity ? typeof(EntityEnemy) : typeof(EntityAlive)));
    }

    public static Entity CreateEntity(int _et, Vector3 _pos, Vector3 _rot)
    {
        Entity entity = CreateEntity(_et, _pos);
        entity.SetRotation(_rot);
        return entity;
    }

    /// <summary>The entity type of the name, or null.</summary>
    public static Type GetEntityType(string _className)
    {
        Type type = Type.GetType(_className);
        return type != null && typeof(Entity).IsAssignableFrom(type) ? type : null;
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
        go.transform.position = _pos;
        if (typeof(EntityAlive).IsAssignableFrom(_type))
        {
            // What the entity's prefab holds: its body's box, its model object and the model
            // component; UMA builds the model of a class with a race, else the model has its pelvis bone.
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 0.9f, 0f);
            box.size = new Vector3(0.6f, 1.8f, 0.6f);
            GameObject model = new GameObject("Model");
            model.transform.SetParent(go.transform, false);
            if (entityClass.UMARace != null)
            {
                go.AddComponent<EModelAnimalUMA>();
            }
            else
            {
                EModel emodel = go.AddComponent<EModel>();
                emodel.avatarController = model.AddComponent<AvatarController>();
                GameObject hips = new GameObject("Hips");
                hips.transform.SetParent(model.transform, false);
                emodel.bipedPelvisTransform = hips.transform;
            }
        }
        Entity entity = (Entity)go.AddComponent(_type);
        entity.position = _pos;
        entity.Init(_et);
        EModelStandard emodelStandard = entity.emodel as EModelStandard;
        if (emodelStandard != null)
        {
            emodelStandard.Init(GameManager.Instance.World, entity);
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
