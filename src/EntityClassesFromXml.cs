/// This class is used to create the gameplay data for all Entity Classes
/// defined in XML files.
public class EntityClassesFromXml
{
    /// <summary>
    /// Only a public parameterless constructor; the class holds no state.
    /// </summary>
    public EntityClassesFromXml() { }
}
