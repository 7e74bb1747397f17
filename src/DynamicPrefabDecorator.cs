using System.Collections.Generic;
using System.IO;

/// <summary>
/// The prefabs a world places, read once each from &lt;folder&gt;/&lt;name&gt;.xml.
/// </summary>
public class DynamicPrefabDecorator
{
    private string folder;
    private Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
    /// <summary>The prefabs placed in the world so far.</summary>
    private List<PrefabInstance> instances = new List<PrefabInstance>();

    /// <summary>Places the named prefab at the position (its box's lowest corner) with the quarter turns.</summary>
    public PrefabInstance AddPrefab(Prefab _prefab, string _name, Vector3i _position, byte _rotation)
    {
        PrefabInstance pi = new PrefabInstance(this.instances.Count + 1, _name, _position, _prefab.size, _rotation, _prefab, _prefab.distantPOIYOffset);
        this.instances.Add(pi);
        return pi;
    }

    /// <summary>
    /// Fills _prefabs with the placed prefabs whose box comes within _maxDistance of _position
    /// (horizontally) and reaches beyond _distance of it, so that it is not wholly within a player's view.
    /// </summary>
    public void GetPrefabsAround(UnityEngine.Vector3 _position, int _distance, float _maxDistance, Dictionary<int, PrefabInstance> _prefabs)
    {
        foreach (PrefabInstance pi in this.instances)
        {
            UnityEngine.Bounds box = pi.GetAABB();
            UnityEngine.Vector3 p = new UnityEngine.Vector3(_position.x, box.center.y, _position.z);
            UnityEngine.Vector3 far = new UnityEngine.Vector3(System.Math.Max(System.Math.Abs(box.min.x - p.x), System.Math.Abs(box.max.x - p.x)), 0f, System.Math.Max(System.Math.Abs(box.min.z - p.z), System.Math.Abs(box.max.z - p.z)));
            if ((box.ClosestPoint(p) - p).magnitude <= _maxDistance && far.magnitude > _distance)
            {
                _prefabs[pi.id] = pi;
            }
        }
    }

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
