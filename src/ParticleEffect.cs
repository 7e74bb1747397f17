using UnityEngine;

/// <summary>An effect to show: its name and where (an offset from its parent).</summary>
public class ParticleEffect
{
    public string name;
    public Vector3 pos;
    public Transform parentTransform;

    public ParticleEffect(string _name, Vector3 _pos, float _lightValue, Color _color, string _soundName, Transform _parentTransform, bool _OLDCreateColliders)
    {
        this.name = _name;
        this.pos = _pos;
        this.parentTransform = _parentTransform;
    }
}
