using System.Collections.Generic;
using System.IO;

/// <summary>
/// The prefabs a world places, read once each from &lt;folder&gt;/&lt;name&gt;.xml.
/// </summary>
public class DynamicPrefabDecorator
{
    private string folder;
    private Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();

    public DynamicPrefabDecorator(string _folder)
    {
        this.folder = _folder;
    }

    /// <summary>The named prefab, or null when it has no file.</summary>
    public Prefab GetPrefab(string _name)
    {
        Prefab prefab;
        if (!this.prefabs.TryGetValue(_name, out prefab))
        {
            string file = Path.Combine(this.folder, _name + ".xml");
            prefab = File.Exists(file) ? Prefab.Load(file) : null;
            this.prefabs[_name] = prefab;
        }
        return prefab;
    }
}
