/// <summary>
/// The running game's state values. Last is the count, not a value.
/// </summary>
public enum EnumGameStats
{
    AirDropMarker,
    BlockDurabilityModifier,
    BloodMoonEnemyCount,
    DayLightLength,
    Difficulty,
    EnemyCount,
    GameState,
    GlobalMessageToShow,
    IsCreativeMenuEnabled,
    IsSpawnEnemies,
    IsVersionCheckDone,
    LootTimer,
    ZombieHordeMeter,
    Last
}
