using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using UnityEngine;

/// <summary>
/// The scene's central component: it runs the game's start and its frame work. On a dedicated
/// server the start reads the settings file that the command line names into GamePrefs. It is what
/// the network's packages call on the side that receives them: players entering and leaving, blocks,
/// sounds, messages.
/// </summary>
public class GameManager : MonoBehaviour, INetConnectionCallbacks
{
    /// <summary>How far from the world's centre a joining player spawns, in blocks.</summary>
    private const int kPlayerSpawnRange = 16;

    /// <summary>On a client that runs its own game: the local player's connection, which no network carries.</summary>
    private ClientInfo localClient;

    public static GameManager Instance;

    /// <summary>True when the process was started with -dedicated.</summary>
    public static bool IsDedicatedServer = Environment.GetCommandLineArgs().Any(_a => _a.Equals("-dedicated", StringComparison.OrdinalIgnoreCase));

    /// <summary>The parsed command line, handed on by the main-menu object.</summary>
    public GameStartupHelper gameStartup = new GameStartupHelper();

    public bool bStaticDataLoaded;

    /// <summary>What the world editor shows: unpaintable and paintable blocks, terrain, decoration and loot blocks.</summary>
    public static bool bShowUnpaintables = true;

    public static bool bShowPaintables = true;

    public static bool bShowTerrain = true;

    public static bool bShowDecorBlocks = true;

    public static bool bShowLootBlocks = true;

    /// <summary>The world editor's block tool in the player's hand; none while playing.</summary>
    private IBlockTool activeBlockTool;

    /// <summary>What the start is loading now, shown while static data loads.</summary>
    public string CurrentLoadAction = string.Empty;

    /// <summary>The console's command permissions and the whitelist.</summary>
    public AdminTools adminTools;

    /// <summary>Holds the frame rate to its target.</summary>
    public WaitForTargetFPS waitForTargetFPS;

    private TelnetConsole telnetConsole;

    /// <summary>The running world; null until a game starts.</summary>
    public World World;

    public GameStateManager gameStateManager = new GameStateManager();

    /// <summary>What the game keeps of the players who entered it (and of this machine's extra local players).</summary>
    public PersistentPlayerList persistentPlayers = new PersistentPlayerList();

    /// <summary>Shows gizmos at the scene's lights (the light viewer).</summary>
    public bool DebugLightViewerEnabled;

    private bool gamePaused;

    /// <summary>On a client: shows the chat's messages in the chat window.</summary>
    private GUIWindowMessageView messageView;

    public delegate void OnWorldChangedEvent(World _world);

    /// <summary>Told when the world is left (null) or another starts.</summary>
    public event OnWorldChangedEvent OnWorldChanged;

    /// <summary>Told when a player of this machine starts playing.</summary>
    public event Action<EntityPlayerLocal> OnLocalPlayerChanged;

    /// <summary>Set once the frame loop has seen the game started and the console and mods were told.</summary>
    private bool bGameStartDone;

    /// <summary>Shows the distant prefabs around the players; updated each frame while a world runs.</summary>
    public PrefabLODManager prefabLODManager = new PrefabLODManager();

    /// <summary>On the server: the tile entities a player holds open, with that player's entity id.</summary>
    public Dictionary<TileEntity, int> lockedTileEntities = new Dictionary<TileEntity, int>();

    /// <summary>The places where players may spawn in the world.</summary>
    private SpawnPointList spawnPointList = new SpawnPointList();

    protected void Awake()
    {
        Instance = this;
        ThreadManager.MainThreadRef = Thread.CurrentThread;
        LoadManager.Init();
        TaskManager.Init();
        this.adminTools = new AdminTools(Path.Combine(Application.persistentDataPath, "serveradmin.xml"));
        this.waitForTargetFPS = this.gameObject.AddComponent<WaitForTargetFPS>();
        this.waitForTargetFPS.TargetFPS = IsDedicatedServer ? 20 : 0;
        // The platform singleton and its subsystems (Steam.Network starts the server's game).
        Steam steam = Steam.Instance;
        if (!IsDedicatedServer)
        {
            // The client's startup options come from its command line; its players' input and
            // platform profile are set up before the menu runs.
            this.gameStartup.Init();
            this.gameStartup.ParseCommandLine(Environment.GetCommandLineArgs());
            PlayerInputManager.Init();
            UserProfileManager<UserProfileManagerSteam>.Init();
            LocalPlayerManager.Init();
        }
        ModManager.LoadMods();
        SdtdConsole.Instance.RegisterCommands();
        ModManager.GameAwake();
    }

    protected void Start()
    {
        Log.Out("Version: " + Constants.cVersion + " Compatibility Version: " + Constants.cCompatibilityVersion);
        if (IsDedicatedServer && this.gameStartup.sConfigFile != null)
        {
            this.LoadServerConfig(this.gameStartup.sConfigFile);
        }
        this.LoadStaticData();
        if (!IsDedicatedServer && LocalPlayerUI.primaryUI != null)
        {
            this.addLegacyWindows(LocalPlayerUI.primaryUI.windowManager);
        }
        if (!IsDedicatedServer)
        {
            // The mods were loaded in Awake; their item icons join the scene's icon atlas.
            this.StartCoroutine(ModManager.LoadItemIcons());
        }
        else
        {
            // MainMenuMono.Start starts the server's game; Update then finishes the start.
            Log.Out("Starting dedicated server");
        }
    }

    /// <summary>The telnet console of a dedicated server, or null.</summary>
    public TelnetConsole TelnetConsole
    {
        get { return this.telnetConsole; }
    }

    protected void Update()
    {
        if (!this.bGameStartDone && this.gameStateManager.IsGameStarted())
        {
            this.bGameStartDone = true;
            if (IsDedicatedServer && GamePrefs.GetBool(EnumGamePrefs.TelnetEnabled))
            {
                this.telnetConsole = new TelnetConsole();
            }
            ModManager.GameStartDone();
        }
        if (this.World != null)
        {
            this.World.Tick(Time.deltaTime);
            this.prefabLODManager.Update();
        }
        if (QuestEventManager.HasInstance)
        {
            QuestEventManager.Current.Update(Time.deltaTime);
        }
        LoadManager.Update();
        TaskManager.Update();
        XUiUpdateHandler.Update();
        ModManager.GameUpdate();
    }

    /// <summary>At quit the mods are told, the world is saved, and the console servers close.</summary>
    protected void OnApplicationQuit()
    {
        Log.Out("Shutting down");
        if (!IsDedicatedServer)
        {
            LocalPlayerManager.Destroy();
        }
        if (Steam.Network.IsServer)
        {
            foreach (ClientInfo cInfo in ConnectionManager.Instance.Clients.List)
            {
                this.PlayerDisconnected(cInfo, true);
            }
        }
        ModManager.GameShutdown();
        GameStats.Set(EnumGameStats.GameState, 0);
        if (this.World != null)
        {
            if (!this.World.IsRemote())
            {
                this.SaveWorld();
            }
            this.World.Cleanup();
            this.World = null;
            if (this.OnWorldChanged != null)
            {
                this.OnWorldChanged(null);
            }
        }
        this.prefabLODManager.Cleanup();
        SdtdConsole.Instance.Cleanup();
        if (QuestEventManager.HasInstance)
        {
            QuestEventManager.Current.Cleanup();
        }
    }

    /// <summary>Whether the screen effects behind a window that pauses the game are on; nothing is drawn here.</summary>
    public bool bPauseWindowEffects;

    public void SetPauseWindowEffects(bool _bOn)
    {
        this.bPauseWindowEffects = _bOn;
    }

    /// <summary>
    /// Shows a tooltip to the local player. The headless game has no screen to hold it: the text
    /// goes to the log and the tooltip closes at once, calling its event.
    /// </summary>
    public static void ShowTooltipWithEvent(EntityPlayerLocal _player, string _text, string _sound, ToolTipEvent _event)
    {
        Log.Out(_text);
        if (_event != null && _event.EventHandler != null)
        {
            _event.EventHandler(_event.Parameter);
        }
    }

    /// <summary>Shows a tooltip to the local player with an alert sound.</summary>
    public static void ShowTooltipWithAlert(EntityPlayerLocal _player, string _text, string _sound)
    {
        Audio.Manager.PlayInsidePlayerHead(_sound);
        GameManager.ShowTooltip(_player, _text);
    }

    /// <summary>
    /// Shows a tooltip (a text, or a text key) to the local player. The headless game has no screen
    /// to hold it: the text goes to the log.
    /// </summary>
    public static void ShowTooltip(EntityPlayerLocal _player, string _text)
    {
        Log.Out("Tooltip: " + Localization.Get(_text));
    }

    public PersistentPlayerList GetPersistentPlayerList()
    {
        return this.persistentPlayers;
    }

    /// <summary>
    /// A player asks to open a tile entity (a container): the server lets one player at a time hold
    /// it, so the request is refused while another player in the world holds it. A container
    /// granted counts as touched, and the local player's UI opens it in its loot window.
    /// </summary>
    public void TELockServer(int _clrIdx, Vector3i _blockPos, int _lootEntityId, int _entityIdThatOpenedIt)
    {
        TileEntity te = _lootEntityId == -1 ? this.World.GetTileEntity(_clrIdx, _blockPos) : this.World.GetTileEntity(_lootEntityId);
        int holder;
        if (te == null || (this.lockedTileEntities.TryGetValue(te, out holder) && holder != _entityIdThatOpenedIt && this.World.GetEntity(holder) != null))
        {
            return;
        }
        this.lockedTileEntities[te] = _entityIdThatOpenedIt;
        TileEntityLootContainer container = te as TileEntityLootContainer;
        if (container != null)
        {
            container.bTouched = true;
            container.SetChunkModified();
            LocalPlayerUI ui = LocalPlayerUI.GetUIForPrimaryPlayer();
            if (ui != null && ui.entityPlayer != null && ui.entityPlayer.entityId == _entityIdThatOpenedIt)
            {
                ((XUiC_LootWindowGroup)ui.xui.FindWindowGroupByName(XUiC_LootWindowGroup.ID)).SetTileEntityChest(this.World.GetBlock(te.ToWorldPos()).Block.GetLocalizedBlockName(), container);
                ui.windowManager.Open(XUiC_LootWindowGroup.ID, true);
            }
        }
    }

    /// <summary>
    /// Shows the effect on a machine with a display: an object named after the effect, at its place
    /// under its parent. The effect's art is an engine asset, not present here, so the object is its
    /// blank placeholder. A dedicated server shows none.
    /// </summary>
    public void SpawnParticleEffectServer(ParticleEffect _pe, int _entityId)
    {
        if (IsDedicatedServer)
        {
            return;
        }
        GameObject effect = new GameObject(_pe.name);
        effect.transform.SetParent(_pe.parentTransform, false);
        effect.transform.localPosition = _pe.pos;
    }

    /// <summary>
    /// A blast on the server: the blocks its rays damage change here and on the clients (broken ones
    /// turn into their downgrade or air), then the entities within its radius take its damage and
    /// buffs.
    /// </summary>
    public void ExplosionServer(int _clrIdx, Vector3 _worldPos, Vector3i _blockPos, ExplosionData _explosionData, int _entityId, ItemValue _itemValueExplosive)
    {
        Explosion explosion = new Explosion(this.World, _clrIdx, _worldPos, _blockPos, _explosionData, _entityId);
        explosion.AttackBlocks(_entityId, _itemValueExplosive);
        this.SetBlocksRPC(new List<BlockChangeInfo>(explosion.ChangedBlockPositions.Values));
        explosion.AttackEntites(_entityId);
    }

    /// <summary>
    /// Reads the config files the game needs before a world starts (Data/Config); a client also
    /// reads its UI's XML (Data/XUi), which XUiFromXml keeps for the player UIs to build.
    /// </summary>
    private void LoadStaticData()
    {
        StaticDataLoader.LoadAll(Path.Combine(Application.dataPath, "Config"));
        if (!IsDedicatedServer)
        {
            foreach (string file in new[] { "styles", "templates", "controllers", "windows" })
            {
                this.CurrentLoadAction = file;
                Log.Out("Loading XUi/" + file + ".xml");
                XUiFromXml.Load(new XmlFile(Path.Combine(Application.dataPath, "XUi"), file));
            }
            this.CurrentLoadAction = string.Empty;
        }
        this.bStaticDataLoaded = true;
    }

    /// <summary>Puts the stack into the world at the position, as an item entity that anyone can pick up.</summary>
    public void ItemDropServer(ItemStack vItemStack, Vector3 _dropPos, Vector3 _motion, int _entityThatKilledMe = -1, float _removeDelay = 60f, bool _bDropPositionIsExact = false)
    {
        EntityItem item = new GameObject("item").AddComponent<EntityItem>();
        item.itemStack = vItemStack;
        item.position = _dropPos;
        this.World.SpawnEntityInWorld(item);
    }

    public ChunkManager.ChunkObserver AddChunkObserver(Vector3 _pos, bool _bBuildVisualMeshAround, int _viewDim, int _entityIdToSendChunksTo)
    {
        return this.World.m_ChunkManager.AddChunkObserver(_pos, _bBuildVisualMeshAround, _viewDim, _entityIdToSendChunksTo);
    }

    public void RemoveChunkObserver(ChunkManager.ChunkObserver _observer)
    {
        this.World.m_ChunkManager.RemoveChunkObserver(_observer);
    }

    /// <summary>
    /// Would save the data of the players playing on this machine (a dedicated server has none). The
    /// build keeps no player save file, so nothing is written.
    /// </summary>
    public void SaveLocalPlayerData()
    {
    }

    public void SaveWorld()
    {
        this.World.SaveWorld();
    }

    /// <summary>
    /// Reads each &lt;property name="..." value="..."/&gt; of the settings file into GamePrefs. An
    /// unknown name or an unreadable value is logged and skipped.
    /// </summary>
    private void LoadServerConfig(string _path)
    {
        if (!File.Exists(_path))
        {
            Log.Error("Settings file not found: " + _path);
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.Load(_path);
        foreach (XmlElement property in doc.DocumentElement.GetElementsByTagName("property"))
        {
            string name = property.GetAttribute("name");
            EnumGamePrefs pref;
            if (!Enum.TryParse(name, out pref) || pref == EnumGamePrefs.Last)
            {
                Log.Warning("Unknown setting '{0}' in {1}", name, _path);
                continue;
            }
            try
            {
                GamePrefs.SetObject(pref, GamePrefs.Parse(pref, property.GetAttribute("value")));
            }
            catch (Exception)
            {
                Log.Warning("Setting '{0}' in {1} has an unreadable value", name, _path);
            }
        }
        Log.Out("Settings file read: " + Path.GetFullPath(_path));
    }

    public IBlockTool GetActiveBlockTool()
    {
        return this.activeBlockTool;
    }

    /// <summary>The windows of the legacy window system, under their ids; the chat's message view.</summary>
    private void addLegacyWindows(GUIWindowManager _windowManager)
    {
        _windowManager.Add(new GUIWindowNGUI(EnumNGUIWindow.Bag));
        _windowManager.Add(new GUIWindowCharacter(this));
        _windowManager.Add(new GUIWindowInventoryMenu(this));
        _windowManager.Add(new GUIWindowCrafting());
        _windowManager.Add(new GUIWindowChest(this));
        _windowManager.Add(new GUIWindowForge(this));
        _windowManager.Add(new GUIWindowCampfire(this));
        _windowManager.Add(new GUIWindowKeypad(this));
        _windowManager.Add(new GUIWindowChatInputLine(this));
        _windowManager.Add(new GUIWindowMessageBox(null));
        this.messageView = new GUIWindowMessageView(this);
    }

    public bool IsPaused()
    {
        return this.gamePaused;
    }

    public void Pause(bool _bOn)
    {
        this.gamePaused = _bOn;
    }

    /// <summary>The world is edited, not played.</summary>
    public bool IsEditMode()
    {
        return this.World != null && this.World.bEditorMode;
    }

    /// <summary>The player closed the tile entity: the server's hold on it ends and others may open it again.</summary>
    public void TEUnlockServer(int _clrIdx, Vector3i _blockPos, int _lootEntityId, bool _bAllowContainerDestroy = true)
    {
        TileEntity te = this.World == null ? null : _lootEntityId == -1 ? this.World.GetTileEntity(_clrIdx, _blockPos) : this.World.GetTileEntity(_lootEntityId);
        if (te != null)
        {
            te.SetUserAccessing(false);
            this.lockedTileEntities.Remove(te);
        }
    }

    /// <summary>A player of this machine starts playing.</summary>
    public void LocalPlayerChanged(EntityPlayerLocal _player)
    {
        if (this.OnLocalPlayerChanged != null)
        {
            this.OnLocalPlayerChanged(_player);
        }
    }

    /// <summary>An extra local player gets its persistent data under its name (which it is known by in the others' lists).</summary>
    public void AddLMPPersistentPlayerData(EntityPlayerLocal _player)
    {
        _player.persistentPlayerData = this.persistentPlayers.CreatePlayerData(_player.EntityName, _player.entityId);
    }

    /// <summary>A client asks to enter: its ticket must pass the platform's check and, when the whitelist holds players, it must be on it; then the anti-cheat server checks it where it runs.</summary>
    public void RequestToEnterGame(ClientInfo _cInfo)
    {
        if (!Steam.Authentication.Server.AuthenticateUser(_cInfo))
        {
            this.KickPlayer(_cInfo, new GameUtils.KickPlayerData(GameUtils.EKickReason.PlatformAuthenticationFailed, 0, default(DateTime), string.Empty));
            return;
        }
        if (this.adminTools.GetWhitelisted().Count > 0 && !this.adminTools.IsWhitelisted(_cInfo.playerId))
        {
            this.KickPlayer(_cInfo, new GameUtils.KickPlayerData(GameUtils.EKickReason.NotOnWhitelist, 0, default(DateTime), string.Empty));
            return;
        }
        if (GamePrefs.GetBool(EnumGamePrefs.EACEnabled))
        {
            EACServer.Instance.RegisterUser(_cInfo);
        }
        else
        {
            this.AuthenticationSuccessful(_cInfo);
        }
    }

    /// <summary>The client passed every check: it is told the world to load.</summary>
    public void AuthenticationSuccessful(ClientInfo _cInfo)
    {
        if (this.persistentPlayers.GetPlayerData(_cInfo.playerId) == null)
        {
            this.persistentPlayers.Players[_cInfo.playerId] = new PersistentPlayerData { PlayerId = _cInfo.playerId };
        }
        if (_cInfo == this.localClient)
        {
            // The local player's machine already runs the world: it asks to spawn at once.
            this.RequestToSpawnPlayer(_cInfo, GamePrefs.GetInt(EnumGamePrefs.OptionsViewDistance), new PlayerProfile());
            return;
        }
        Log.Out("Player '{0}' ({1}) authenticated", _cInfo.playerName, _cInfo.playerId);
        _cInfo.SendPackage(new NetPackageWorldInfo(GamePrefs.GetString(EnumGamePrefs.GameWorld), this.World.worldTime));
    }

    /// <summary>Puts the client off the server.</summary>
    public void KickPlayer(ClientInfo _cInfo, GameUtils.KickPlayerData _kickData)
    {
        if (_cInfo == this.localClient)
        {
            Log.Out("The local player may not enter the game: {0}", _kickData);
            return;
        }
        Log.Out("Kicking player '{0}' ({1}): {2}", _cInfo.playerName, _cInfo.playerId, _kickData);
        ConnectionManager.Instance.DisconnectClient(_cInfo);
    }

    /// <summary>Spawns the client's player near the world's centre and sends it to the client, with the world's weather and entities.</summary>
    public void RequestToSpawnPlayer(ClientInfo _cInfo, int _chunkViewDim, PlayerProfile _playerProfile)
    {
        ModManager.PlayerSpawning(_cInfo, _chunkViewDim, _playerProfile);
        Vector3 pos;
        if (!this.World.GetRandomSpawnPositionMinMaxToPosition(Vector3.zero, 0, kPlayerSpawnRange, false, out pos))
        {
            pos = new Vector3(0.5f, this.World.GetHeight(0, 0) + 1, 0.5f);
        }
        EntityCreationData ecd = new EntityCreationData { entityClass = EntityClass.FromString(_playerProfile.EntityClassName), id = this.World.GetNextEntityId(), pos = pos };
        ecd.belongsPlayerId = ecd.id;
        _cInfo.entityId = ecd.id;
        EntityPlayer player = (EntityPlayer)EntityFactory.CreateEntity(ecd);
        PersistentPlayerData ppd = this.persistentPlayers.CreatePlayerData(_cInfo.playerId, player.entityId);
        if (player is EntityPlayerLocal)
        {
            ((EntityPlayerLocal)player).persistentPlayerData = ppd;
        }
        else
        {
            player.isEntityRemote = true;
        }
        this.World.SpawnEntityInWorld(player);
        player.ChunkObserver = this.AddChunkObserver(pos, false, _chunkViewDim, player.entityId);
        this.World.aiDirector.BloodMoonComponent.AddPlayer(player);
        _cInfo.SendPackage(new NetPackagePlayerSpawn(ecd));
        if (_cInfo != this.localClient)
        {
            // What the joining client's copy of the world lacks: the weather, and the entities that no player plays.
            if (this.World.Biomes != null)
            {
                _cInfo.SendPackage(new NetPackageWeather(WeatherManager.GetServerPackages(this.World), WeatherManager.sTriggeredLightningGameTime, WeatherManager.sLightningPos));
            }
            foreach (Entity entity in this.World.Entities.list)
            {
                if (!(entity is EntityPlayer))
                {
                    _cInfo.SendPackage(new NetPackageEntitySpawn(entity));
                }
            }
        }
        Log.Out("Player '{0}' spawned in the world as entity {1} at {2}", _cInfo.playerName, player.entityId, pos);
        ModManager.PlayerSpawnedInWorld(_cInfo, RespawnType.NewGame, new Vector3i(pos));
    }

    /// <summary>
    /// On a client that started its own game: the local player, whose id is its platform login's,
    /// logs in with the platform's ticket and enters and spawns as a joining player does, on a
    /// connection that is not a connected client's.
    /// </summary>
    public void JoinLocalPlayer()
    {
        byte[] ticket = new byte[1024];
        uint length;
        Steamworks.SteamUser.GetAuthSessionTicket(ticket, ticket.Length, out length);
        Array.Resize(ref ticket, (int)length);
        string playerId = GamePrefs.GetString(EnumGamePrefs.PlayerLoginNameID);
        GamePrefs.Set(EnumGamePrefs.PlayerId, playerId);
        ulong steamId;
        ulong.TryParse(playerId, out steamId);
        this.localClient = new ClientInfo { playerName = GamePrefs.GetString(EnumGamePrefs.PlayerName), playerId = playerId, ownerId = playerId, steamId = new Steamworks.CSteamID(steamId), authTicket = ticket, networkPlayer = Network.player };
        this.RequestToEnterGame(this.localClient);
    }

    /// <summary>A client left, or the server shuts down: its player leaves the world.</summary>
    public void PlayerDisconnected(ClientInfo _cInfo, bool _bShutdown)
    {
        Log.Out("Player '{0}' ({1}) disconnected", _cInfo.playerName, _cInfo.playerId);
        ModManager.PlayerDisconnected(_cInfo, _bShutdown);
        EACServer.Instance.FreeUser(_cInfo);
        Steam.Authentication.Server.EndSession(_cInfo);
        EntityPlayer player = this.World == null ? null : this.World.GetEntity(_cInfo.entityId) as EntityPlayer;
        if (player != null)
        {
            this.World.aiDirector.BloodMoonComponent.RemovePlayer(player);
            this.RemoveChunkObserver(player.ChunkObserver);
            this.World.RemoveEntity(player.entityId, EnumRemoveEntityReason.Unloaded);
        }
    }

    /// <summary>On a client: the server let the player in; the world it names starts and the player asks to spawn.</summary>
    public void WorldInfo(string _worldName, ulong _worldTime)
    {
        this.World = new World(_worldName, null);
        this.World.worldTime = _worldTime;
        this.gameStateManager.StartGame();
        ConnectionManager.Instance.SendToServer(new NetPackageRequestToSpawnPlayer(GamePrefs.GetInt(EnumGamePrefs.OptionsViewDistance), new PlayerProfile()), false);
    }

    /// <summary>On a client: the player the server spawned for it becomes the local player.</summary>
    public void SpawnLocalPlayer(EntityCreationData _ecd)
    {
        EntityPlayerLocal player = (EntityPlayerLocal)EntityFactory.CreateEntity(_ecd);
        this.World.SpawnEntityInWorld(player);
        player.ChunkObserver = this.AddChunkObserver(player.GetPosition(), true, GamePrefs.GetInt(EnumGamePrefs.OptionsViewDistance), -1);
        player.Respawn(RespawnType.NewGame);
        Log.Out("Local player spawned as entity {0} at {1}", player.entityId, player.GetPosition());
    }

    /// <summary>On a client: the server closed the connection; the server's world is left.</summary>
    public void DisconnectedFromServer(NetworkDisconnection _info)
    {
        Log.Out("Disconnected from server: " + _info);
        if (this.World != null && this.World.IsRemote())
        {
            this.World.Cleanup();
            this.World = null;
            this.prefabLODManager.Cleanup();
        }
    }

    /// <summary>Changes blocks here and on the other side: a server sends them to its clients, a client to its server.</summary>
    public void SetBlocksRPC(List<BlockChangeInfo> _changes)
    {
        this.ChangeBlocks(null, _changes);
        if (this.World.IsRemote())
        {
            EntityPlayerLocal player = this.World.GetLocalPlayer();
            ConnectionManager.Instance.SendToServer(new NetPackageSetBlock(null, _changes, player == null ? -1 : player.entityId), false);
        }
        else
        {
            ConnectionManager.Instance.SendPackage(new NetPackageSetBlock(null, _changes, -1), true);
        }
    }

    public void SetBlocksOnClients(int _exceptThisEntityId, NetPackageSetBlock _package)
    {
        ConnectionManager.Instance.SendPackage(_package, true, -1, _exceptThisEntityId);
    }

    public void ChangeBlocks(string _persistentPlayerId, List<BlockChangeInfo> _blocksToChange)
    {
        foreach (BlockChangeInfo change in _blocksToChange)
        {
            this.World.SetBlock(change.clrIdx, change.pos, change.blockValue, true, true);
        }
    }

    /// <summary>An entity's action from the other side: the server passes it on to the other clients; the entity here takes it.</summary>
    public void SimpleRPC(int _entityId, SimpleRPCType _rpcType, bool _bFromNet, bool _bRemote)
    {
        if (_bFromNet && !_bRemote)
        {
            ConnectionManager.Instance.SendPackage(new NetPackageSimpleRPC(_entityId, _rpcType), true, -1, _entityId);
        }
        Entity entity = this.World == null ? null : this.World.GetEntity(_entityId);
        if (entity != null && _rpcType == SimpleRPCType.OnRespawn)
        {
            entity.Spawned = true;
        }
    }

    /// <summary>A sound an entity made: the server passes it on to the clients near it but the entity's own.</summary>
    public void PlaySoundAtPositionServer(Vector3 _pos, string _audioClipName, AudioRolloffMode _mode, int _distance, int _entityId)
    {
        ConnectionManager.Instance.SendPackage(new NetPackageSoundAtPosition(_pos, _audioClipName, _mode, _distance, _entityId), true, -1, _entityId, _entityId, _distance);
    }

    /// <summary>A sound a client hears. The headless game has no audio output, so nothing plays.</summary>
    public void PlaySoundAtPositionClient(Vector3 _pos, string _audioClipName, AudioRolloffMode _mode, int _distance)
    {
    }

    /// <summary>Paints a face of the block.</summary>
    public void SetBlockTextureClient(Vector3i _blockPos, BlockFace _blockFace, int _idx)
    {
        Chunk chunk = this.World.GetChunkFromWorldPos(_blockPos);
        if (chunk != null)
        {
            chunk.SetTextureFace(World.toBlockXZ(_blockPos.x), _blockPos.y, World.toBlockXZ(_blockPos.z), _blockFace, _idx);
            chunk.isModified = true;
        }
    }

    /// <summary>A client asked for an entity: the server makes it and takes it into the world.</summary>
    public void RequestToSpawnEntityServer(EntityCreationData _ecd)
    {
        this.World.SpawnEntityInWorld(EntityFactory.CreateEntity(_ecd));
    }

    /// <summary>A message of the game: unless a mod holds it back, it is logged and sent to every player.</summary>
    public void GameMessageServer(ClientInfo _cInfo, EnumGameMessages _type, string _msg, string _mainName, bool _localizeMain, string _secondaryName, bool _localizeSecondary)
    {
        string blockingMod = ModManager.ChatMessage(_cInfo, _type, _msg, _mainName, _localizeMain, _secondaryName, _localizeSecondary);
        if (blockingMod != null)
        {
            Log.Out("Message held back by mod '{0}': {1}", blockingMod, _msg);
            return;
        }
        Log.Out("{0} (from '{1}'): {2}", _type, string.IsNullOrEmpty(_mainName) ? "Server" : _mainName, _msg);
        ConnectionManager.Instance.SendPackage(new NetPackageGameMessage(_type, _msg, _mainName), true);
        if (!IsDedicatedServer)
        {
            this.GameMessageClient(_type, _msg, _mainName);
        }
    }

    /// <summary>On a client: the player is shown a message of the game; here the log shows it.</summary>
    public void GameMessageClient(EnumGameMessages _type, string _msg, string _mainName)
    {
        Log.Out("{0} (from '{1}'): {2}", _type, string.IsNullOrEmpty(_mainName) ? "Server" : _mainName, _msg);
        if (this.messageView != null)
        {
            this.messageView.AddMessage(_msg, 0, _mainName);
        }
    }

    public SpawnPointList GetSpawnPointList()
    {
        return this.spawnPointList;
    }
}
