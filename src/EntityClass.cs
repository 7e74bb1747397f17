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

    /// <summary>Takes the class's values from its properties.</summary>
    public void Init()
    {
        string value;
        this.bIsEnemyEntity = this.Properties.Values.TryGetValue("IsEnemyEntity", out value) && bool.Parse(value);
        this.bAllowUserInstantiate = this.Properties.Values.TryGetValue("AllowUserInstantiate", out value) && bool.Parse(value);
    }
}
