/// This class is used to create the gameplay data for all Entity Groups
/// defined in XML files.
public class EntityGroupsFromXml
{
    /// <summary>
    /// Only a public parameterless constructor; the class holds no state.
    /// </summary>
    public EntityGroupsFromXml() { }
}
