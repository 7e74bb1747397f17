/*
 * Carries an entity id, a skill id and a level from a client to the server, as three 32-bit
 * integers after the base header, and ProcessPackage sets the level only when the id names a
 * player that is the sender itself.
 */
using System.IO;

/// <summary>A client bought a skill level: the server sets the skill of the client's player to that level.</summary>
public class NetPackageEntitySetSkillLevelServer : NetPackage
{
    private int entityId;

    private int skillId;

    private int level;

    public NetPackageEntitySetSkillLevelServer()
    {
    }

    public NetPackageEntitySetSkillLevelServer(int _entityId, int _skillId, int _level)
    {
        this.entityId = _entityId;
        this.skillId = _skillId;
        this.level = _level;
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.EntitySetSkillLevelServer;
    }

    public override void read(BinaryReader _reader)
    {
        this.entityId = _reader.ReadInt32();
        this.skillId = _reader.ReadInt32();
        this.level = _reader.ReadInt32();
    }

    public override void write(BinaryWriter _writer)
    {
        base.write(_writer);
        _writer.Write(this.entityId);
        _writer.Write(this.skillId);
        _writer.Write(this.level);
    }

    /// <summary>Only the sender's own player's skill changes.</summary>
    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        EntityPlayer player = _world.GetEntity(this.entityId) as EntityPlayer;
        // A missing player, a missing sender, a sender naming another entity's id or an unknown
        // skill id each yields null, so nothing changes.
        Skill skill = player == null || this.Sender == null || this.Sender.entityId != this.entityId ? null : player.Skills.GetSkillById(this.skillId);
        if (skill != null)
        {
            skill.Level = this.level;
        }
    }

    public override int GetLength()
    {
        return 13;
    }
}
