using System;
using System.Xml;

/// This class is used to create the gameplay data for all Entity Classes
/// defined in XML files.
public class EntityClassesFromXml
{
    /// <summary>
    /// A public parameterless constructor; the class holds no state.
    /// </summary>
    public EntityClassesFromXml() { }

    /// <summary>
    /// One EntityClass per &lt;entity_class name&gt;, with its properties, under EntityClass.FromString(name).
    /// </summary>
    public static bool LoadEntityClasses(XmlFile _xmlFile)
    {
        try
        {
            EntityClass.list.Clear();
            foreach (XmlElement element in _xmlFile.XmlDoc.DocumentElement.GetElementsByTagName("entity_class"))
            {
                EntityClass entityClass = new EntityClass();
                entityClass.entityClassName = element.GetAttribute("name");
                entityClass.Properties.Parse(element);
                entityClass.Init();
                EntityClass.list[EntityClass.FromString(entityClass.entityClassName)] = entityClass;
            }
            return true;
        }
        catch (Exception ex)
        {
            Log.Error("Loading XML: " + _xmlFile.Filename + " -> " + ex.Message + ".");
            return false;
        }
    }
}
