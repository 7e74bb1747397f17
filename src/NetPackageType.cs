/// <summary>The kinds of package, by the id that leads a package's bytes.</summary>
public enum NetPackageType : byte
{
    PlayerLogin,
    RequestToEnterGame,
    WorldInfo,
    RequestToSpawnPlayer,
    PlayerSpawn,
    RequestToSpawnEntity,
    GameMessage,
    EAC,
    QuestTreasurePoint,
    SetAttackTarget,
    SetBlock,
    SetBlockTexture,
    SimpleRPC,
    SleeperPoseMsg,
    SleeperWakeupMsg,
    SoundAtPosition,
    TeleportPlayer,
    TileEntity,
    TileEntityCreate,
    Weather,
    DistantPOIs,
    EntitySetSkillLevelServer
}
