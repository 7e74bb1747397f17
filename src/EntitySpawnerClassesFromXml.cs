/// This class is used to create the gameplay data for all SpawnerGroups
/// defined in XML files.
public class EntitySpawnerClassesFromXml
{
    /// <summary>
    /// Only a public parameterless constructor; the class holds no state.
    /// </summary>
    public EntitySpawnerClassesFromXml() { }
}
