using System.IO;
using UnityEngine;

/// <summary>
/// One collider of a body layout: the node's path under the model, its tag and type, in which modes
/// it is enabled, and the scale and offset it takes in each. Written and read as one line:
/// "collider;path;tag;type;flags;collision scale;collision offset;ragdoll scale;ragdoll offset;ragdoll layer".
/// </summary>
public class PhysicsBodyColliderConfiguration
{
    public string Path = string.Empty;
    public string Tag = string.Empty;
    public EnumColliderType Type;
    public EnumColliderEnabledFlags EnabledFlags;
    public Vector3 CollisionScale = Vector3.one;
    public Vector3 CollisionOffset;
    public Vector3 RagdollScale = Vector3.one;
    public Vector3 RagdollOffset;
    public int RagdollLayer;

    public void Write(TextWriter _stream, int _indentLevel)
    {
        _stream.WriteLine(new string('\t', _indentLevel) + string.Join(";", "collider", Path, Tag, Type, EnabledFlags, vec(CollisionScale), vec(CollisionOffset), vec(RagdollScale), vec(RagdollOffset), RagdollLayer));
    }

    /// <summary>The configuration a line written by Write holds.</summary>
    public static PhysicsBodyColliderConfiguration Parse(string _line)
    {
        string[] parts = _line.Trim().Split(';');
        return new PhysicsBodyColliderConfiguration
        {
            Path = parts[1],
            Tag = parts[2],
            Type = (EnumColliderType)System.Enum.Parse(typeof(EnumColliderType), parts[3]),
            EnabledFlags = (EnumColliderEnabledFlags)System.Enum.Parse(typeof(EnumColliderEnabledFlags), parts[4]),
            CollisionScale = Utils.ParseVector3(parts[5]),
            CollisionOffset = Utils.ParseVector3(parts[6]),
            RagdollScale = Utils.ParseVector3(parts[7]),
            RagdollOffset = Utils.ParseVector3(parts[8]),
            RagdollLayer = int.Parse(parts[9])
        };
    }

    private static string vec(Vector3 _v)
    {
        return _v.x.ToCultureInvariantString() + "," + _v.y.ToCultureInvariantString() + "," + _v.z.ToCultureInvariantString();
    }
}
