/// <summary>
/// Utility routine that creates the material datastructure from the XML Materials
/// </summary>
public class MaterialsFromXml
{
    /// <summary>
    /// Only a public parameterless constructor; the class holds no state.
    /// </summary>
    public MaterialsFromXml() { }
}
