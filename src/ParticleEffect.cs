using UnityEngine;

/// <summary>An effect to show: its name, where (an offset from its parent), its light and colour, and the sound it plays.</summary>
public class ParticleEffect
{
    public string name;
    public Vector3 pos;
    public float lightValue;
    public Color color;
    public string soundName;
    public Transform parentTransform;

    public ParticleEffect(string _name, Vector3 _pos, float _lightValue, Color _color, string _soundName, Transform _parentTransform, bool _OLDCreateColliders)
    {
        this.name = _name;
        this.pos = _pos;
        this.lightValue = _lightValue;
        this.color = _color;
        this.soundName = _soundName;
        this.parentTransform = _parentTransform;
    }
}
