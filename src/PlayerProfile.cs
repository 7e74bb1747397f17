using System.IO;

/// <summary>
/// How a player looks: chosen in the profile editor and sent when the player spawns. Its entity class
/// is the one the player's entity is made of.
/// </summary>
public class PlayerProfile
{
    public string EntityClassName = "playerMale";

    public static PlayerProfile Read(BinaryReader _br)
    {
        return new PlayerProfile { EntityClassName = _br.ReadString() };
    }

    public void Write(BinaryWriter _bw)
    {
        _bw.Write(this.EntityClassName);
    }
}
