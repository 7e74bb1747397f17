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
    }
}
