using UnityEngine;

/// <summary>
/// An entity type from entityclasses.xml. EntityClass.list holds them by id, the hash of the name.
/// </summary>
public class EntityClass
{
    public static DictionarySave<int, EntityClass> list = new DictionarySave<int, EntityClass>();

    public string entityClassName;

    public DynamicProperties Properties = new DynamicProperties();

    public bool bIsEnemyEntity;

    /// <summary>Whether players may spawn it from the spawn menu.</summary>
    public bool bAllowUserInstantiate;

    /// <summary>The UMA race its model is built on and the name the built model gets.</summary>
    public string UMARace;

    public string UMAGeneratedModelName;

    /// <summary>The archetype its UMA model is built from.</summary>
    public string ArchetypeName;

    /// <summary>Where its model sits under the entity's model object.</summary>
    public Vector3 ModelTransformAdjust;

    /// <summary>The ragdoll asset that gives its model's bones their colliders.</summary>
    public string CollidersRagdollAsset;

    /// <summary>Its model prefab; none for a model built at run time.</summary>
    public Transform mesh;

    public float RagdollOnDeathChance;

    public bool HasRagdoll;

    /// <summary>The id of the named class (whether it exists or not).</summary>
    public static int FromString(string _entityClassName)
    {
        return _entityClassName.GetHashCode();
    }

    /// <summary>How much of a blast's damage each part of the body takes (its *ExplosionDamageMultiplier properties, 1 without them).</summary>
    public float ArmsExplosionDamageMultiplier = 1f;

    public float LegsExplosionDamageMultiplier = 1f;

    public float HeadExplosionDamageMultiplier = 1f;

    public float ChestExplosionDamageMultiplier = 1f;

    /// <summary>Takes the class's values from its properties.</summary>
    public void Init()
    {
        string value;
        this.ArmsExplosionDamageMultiplier = this.Properties.Contains("ArmsExplosionDamageMultiplier") ? this.Properties.GetFloat("ArmsExplosionDamageMultiplier") : 1f;
        this.LegsExplosionDamageMultiplier = this.Properties.Contains("LegsExplosionDamageMultiplier") ? this.Properties.GetFloat("LegsExplosionDamageMultiplier") : 1f;
        this.HeadExplosionDamageMultiplier = this.Properties.Contains("HeadExplosionDamageMultiplier") ? this.Properties.GetFloat("HeadExplosionDamageMultiplier") : 1f;
        this.ChestExplosionDamageMultiplier = this.Properties.Contains("ChestExplosionDamageMultiplier") ? this.Properties.GetFloat("ChestExplosionDamageMultiplier") : 1f;
        this.bIsEnemyEntity = this.Properties.Values.TryGetValue("IsEnemyEntity", out value) && bool.Parse(value);
        this.bAllowUserInstantiate = this.Properties.Values.TryGetValue("AllowUserInstantiate", out value) && bool.Parse(value);
        this.Properties.Values.TryGetValue("UMARace", out this.UMARace);
        this.Properties.Values.TryGetValue("UMAGeneratedModelName", out this.UMAGeneratedModelName);
        this.Properties.Values.TryGetValue("Archetype", out this.ArchetypeName);
        this.HasRagdoll = this.Properties.Values.TryGetValue("HasRagdoll", out value) && bool.Parse(value);
    }
}
