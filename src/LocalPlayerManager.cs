using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class LocalPlayerManager
{
    public static readonly int MAX_SPLIT_SCREEN_MODE = 2;   // 1 + Vertical, Horizontal - max 2
    public static readonly int MAX_LOCAL_PLAYER_COUNT = 4; // min 2, max 4

    private static SplitScreenMode _splitScreenMode = SplitScreenMode.Vertical;
    private static float _priorFov = Single.MaxValue;

    public static event Action<bool> OnLMPChanged = null;
    public static event Action<bool> OnSplitScreenChanged = null;
    public static event Action<SplitScreenMode> OnSplitScreenModeChanged = null;

    public static event Action<LocalPlayer> OnLocalPlayerCameraPreCull = null;
    public static event Action OnLocalPlayersChanged = null;
    public static event Action<EntityPlayerLocal> OnLocalPlayerEntityCreated = null;
    public static event Action<EntityPlayerLocal> OnLocalPlayerEntityDestroyed = null;

    private static bool m_QueuedSplitScreenOn = false;

    // This function asks if more than one local player is in the world.
    public static bool isLMP
    {
        get
        {
            bool b_IsLMP = false;
            // Reports false when there is no GameManager or world, and true only for two or more
            // local players.
            if (GameManager.Instance != null && GameManager.Instance.World != null)
            {
                List<EntityPlayerLocal> playerList =  GameManager.Instance.World.GetLocalPlayers();
                b_IsLMP = playerList.Count > 1;
            }
            return b_IsLMP;
        }
    }

    // This function asks if the game is in SplitScreen mode.
    public static bool isSplitScreen
    {
        get
        {
            return LocalPlayerUI.isSplitScreenUI;
        }
    }

    // This function notifies listeners about the new split screen mode.
    private static void RefreshConfiguration(SplitScreenMode value)
    {
        if (OnSplitScreenModeChanged != null)
            OnSplitScreenModeChanged(value);
    }

   public static void LocalPlayerCameraPreCull(LocalPlayer player)
    {
        if (OnLocalPlayerCameraPreCull != null)
            OnLocalPlayerCameraPreCull(player);
    }

    public static void LocalPlayersChanged()
    {
        if (OnLocalPlayersChanged != null)
            OnLocalPlayersChanged();
    }

    public static void LocalPlayerEntityCreated( EntityPlayerLocal _localPlayer )
    {
        if( OnLocalPlayerEntityCreated != null )
            OnLocalPlayerEntityCreated( _localPlayer );
    }

    public static void LocalPlayerEntityDestroyed( EntityPlayerLocal _localPlayer )
    {
        if( OnLocalPlayerEntityDestroyed != null )
            OnLocalPlayerEntityDestroyed( _localPlayer );
    }

    public static int localPlayerCount
    {
        get
        {
            return LocalPlayerUI.localPlayerCount;
        }
    }

    // This function will determine how many cameras are rendering.
    public static SplitScreenMode splitScreenMode
    {
        get { return _splitScreenMode; }
        set
        {
            // Listeners are told only on a real change; setting the current mode again raises no
            // event.
            if( _splitScreenMode != value )
            {
                _splitScreenMode = value;
                RefreshConfiguration( _splitScreenMode );
            }
        }
    }

    /// <summary>
    /// Init and Destroy must be called in pairs; each Init adds the handlers once more, so a second
    /// Init without Destroy makes every handler run twice.
    /// </summary>
    public static void Init()
    {
        Platform.UserProfiles.OnUserJoinedGame += HandleUserProfilesOnUserJoinedGame;
        Platform.UserProfiles.OnUserLeftGame += HandleUserProfilesOnUserLeftGame;
        GameManager.Instance.OnLocalPlayerChanged += HandleGameManagerOnLocalPlayerChanged;
        LocalPlayerUI.OnSplitScreenUIChanged += OnSplitScreenUIChanged;
    }

    public static void Destroy()
    {
        Platform.UserProfiles.OnUserJoinedGame -= HandleUserProfilesOnUserJoinedGame;
        Platform.UserProfiles.OnUserLeftGame -= HandleUserProfilesOnUserLeftGame;
        GameManager.Instance.OnLocalPlayerChanged -= HandleGameManagerOnLocalPlayerChanged;
        LocalPlayerUI.OnSplitScreenUIChanged -= OnSplitScreenUIChanged;
    }

    public static void Update()
    {
    }

    private static void OnSplitScreenUIChanged( bool _open )
    {
        if( OnSplitScreenChanged != null )
            OnSplitScreenChanged( _open );
    }

    static void HandleUserProfilesOnUserJoinedGame(UserProfile profile)
    {
        if (GameManager.Instance.gameStateManager.IsGameStarted())
        {
            // A user who joins a running game gets a UI of its own and a player; the primary
            // user's player is the game's own.
            if (localPlayerCount < MAX_LOCAL_PLAYER_COUNT && profile != Platform.UserProfiles.PrimaryUser)
            {
                JoinGameForPlayer(CreateUIForUser(profile));
            }
        }
    }

    // This function opens the loading window for the given player one frame later.
    private static IEnumerator StartClientWithLMP(LocalPlayerUI ui)
    {
        // Yielding null delays the window open by one frame; this only works when the method is
        // run as a Unity coroutine, not called directly.
        yield return null;

        ui.windowManager.Open("windowNewMapLoading", true, false, true);
    }

    /// <summary>The UI's user enters the running game: its loading window opens, and its player spawns near the primary.</summary>
    public static void JoinGameForPlayer(LocalPlayerUI _playerUI)
    {
        GameManager.Instance.StartCoroutine(StartClientWithLMP(_playerUI));
        CreateLocalPlayer(new PlayerDataFile { id = GameManager.Instance.World.GetNextEntityId() }, new MapChunkDatabase());
    }

    private static void ClearClientWithLMP(EntityPlayerLocal _playerEntity)
    {
        // ACL entries naming the leaving player are removed only in survival mode, matched by its
        // entity name.
        if (GamePrefs.GetString(EnumGamePrefs.GameMode).Equals("GameModeSurvival"))
        {
            foreach (EntityPlayerLocal entityPlayerLocal in GameManager.Instance.World.GetLocalPlayers())
            {
                HashSet<string> aclCollection = GameManager.Instance.persistentPlayers.GetPlayerDataFromEntityID(entityPlayerLocal.entityId).ACL;
                if (aclCollection != null)
                {
                    if (aclCollection.Contains(_playerEntity.EntityName))
                    {
                        bool removedPlayerResult = aclCollection.Remove(_playerEntity.EntityName);
                    }
                }
            }
        }

        // Unmapping and dropping the chunk observer happen before the entity leaves the world,
        // while the entity and its observer are still at hand.
        GameManager.Instance.persistentPlayers.UnmapPlayer(_playerEntity.EntityName);

        GameManager.Instance.World.m_ChunkManager.RemoveChunkObserver(_playerEntity.ChunkObserver);

        GameManager.Instance.World.RemoveEntity(_playerEntity.entityId, EnumRemoveEntityReason.Unloaded);
    }

    private static EntityPlayerLocal CreateLocalPlayer( PlayerDataFile _playerDataFile, MapChunkDatabase _mapChunksDB, int _numDeaths = 0 )
    {
        EntityCreationData ecd = new EntityCreationData();

        GameManager gm = GameManager.Instance;

        // By default the player spawns here this is for new created characters..
        Vector3 spawnPosition;
        Vector3 spawnRotation;

        // If this player has existed before we load the position from there..
        if ( _playerDataFile.bLoaded == true )
        {
            // Load the position where the player was last seen..
            spawnPosition = _playerDataFile.ecd.pos;
            // Only pitch and yaw are restored; roll is always zeroed.
            spawnRotation = new Vector3(_playerDataFile.ecd.rot.x, _playerDataFile.ecd.rot.y, 0f);

            // Mostly important for how many biomes you discovered..
            ecd.entityData = _playerDataFile.ecd.entityData;
            ecd.readFileVersion = _playerDataFile.ecd.readFileVersion;
        }
        else
        {
            EntityPlayerLocal primaryPlayer = gm.World.GetPrimaryPlayer();
            // Example: primary at (10, 40, 0) facing +z gives a spawn of (10, 180, 5); the look
            // vector (0, -140, -5) then turns the new player back and down toward the primary.
            spawnPosition = primaryPlayer.position + primaryPlayer.GetForwardVector() * 5;
            spawnPosition.y = 180f; //check falling issues
            Vector3 lookVec = primaryPlayer.position - spawnPosition;
            spawnRotation = UnityEngine.Quaternion.LookRotation(lookVec).eulerAngles;
        }

        // Load the Entity class and Inventory..
        if ( _playerDataFile.bLoaded == true )
        {
            if ( _playerDataFile.ecd.playerProfile != null )
            {
                // If custom character data is enabled look over it or make our own..
                if ( GamePrefs.GetBool( EnumGamePrefs.PersistentPlayerProfiles ) )
                {
                    // The saved profile and entity class are used only when the save holds a
                    // profile and the PersistentPlayerProfiles pref is on; otherwise the defaults
                    // from the new EntityCreationData stay.
                    ecd.entityClass = EntityClass.FromString( _playerDataFile.ecd.playerProfile.EntityClassName );
                    ecd.playerProfile = _playerDataFile.ecd.playerProfile;
                }
            }
        }

        // No character file was loaded here set to default..
        ecd.skinTexture = GamePrefs.GetString( EnumGamePrefs.OptionsPlayerModelTexture );

        // Configure the new Entity with this data..
        ecd.id = _playerDataFile.id;
        ecd.pos = spawnPosition;
        ecd.rot = spawnRotation;
        ecd.belongsPlayerId = _playerDataFile.id;

        // Create the Entity in the world with this data..
        EntityPlayerLocal playerEntity = (EntityPlayerLocal)EntityFactory.CreateEntity( ecd );

        // Dunno seems like a Debug failsafe for audio..
        AudioListener audioListener = playerEntity.GetComponentInChildren<AudioListener>();
        // Unity expects a single active AudioListener per scene, so the listener on each added
        // local player is turned off.
        if( audioListener )
            audioListener.enabled = false;

        // Repace this newly created splash screen data with the one..
        if ( _playerDataFile.bLoaded == true )
            _playerDataFile.ToPlayer( playerEntity );

        // So we need the newly made Entity to be given an ID..
        // We can also request that it be this player another client can request..
        playerEntity.entityId = ecd.id;
        // Set again after ToPlayer, so the entity always ends with the file's id whatever the
        // saved data wrote.
        playerEntity.belongsPlayerId = ecd.id;

        // Finalize and Spawn..
        gm.World.SpawnEntityInWorld( playerEntity );
        // Fresh characters respawn as a new game, saved ones as a loaded game.
        RespawnType enumRespawnType =
            ( _playerDataFile.bLoaded == false )
            ? RespawnType.NewGame
            : RespawnType.LoadedGame;
        playerEntity.Respawn( enumRespawnType );

        // The observer is made after spawn and respawn, so it centres on the final position;
        // ClearClientWithLMP removes it again.
        playerEntity.ChunkObserver
            = GameManager.Instance.World.m_ChunkManager.AddChunkObserver(
                playerEntity.GetPosition(),
                true,
                GamePrefs.GetInt( EnumGamePrefs.OptionsViewDistance ),
                -1
                );
        // This player's explored map is recorded into the database passed by the caller.
        playerEntity.ChunkObserver.mapDatabase = _mapChunksDB;

        // Assign the name here to assciate this Slot to the assigned Username..
        playerEntity.EntityName = LocalPlayerUI.GetUIForPlayer( playerEntity ).userProfile.UserName;

        // Create the persistent identity for this player..
        gm.AddLMPPersistentPlayerData( playerEntity );

        // iterate on all other LocalPlayers and make them friends!
        PersistentPlayerData persistentPlayer = playerEntity.persistentPlayerData;
        // GetLocalPlayers already holds the new player here, since it was spawned and given
        // persistent data above; the reference check skips it.
        foreach( EntityPlayer other in gm.World.GetLocalPlayers() )
        {
            PersistentPlayerData lp = gm.persistentPlayers.GetPlayerDataFromEntityID( other.entityId );
            // the persistentPlayer is new, don't add itself
            if( persistentPlayer != lp )
            {
                // Friendship is made both ways: each side's ACL and tracked friend list get the
                // other.
                persistentPlayer.AddPlayerToACL( lp.PlayerId );
                // The Contains checks keep the tracked friend lists free of duplicates.
                if( !playerEntity.trackedFriendEntityIds.Contains( lp.EntityId ) )
                {
                    playerEntity.trackedFriendEntityIds.Add( lp.EntityId );
                }

                lp.AddPlayerToACL( persistentPlayer.PlayerId );
                if( !( other as EntityPlayerLocal ).trackedFriendEntityIds.Contains( playerEntity.entityId ) )
                {
                    ( other as EntityPlayerLocal ).trackedFriendEntityIds.Add( playerEntity.entityId );
                }
            }
        }

        return playerEntity;
    }
}
