using System;
using System.Linq;
using System.Reflection;
using Steamworks;
using UnityEngine;

/// <summary>
/// A game client in its own AppDomain of the test process (its own engine and game statics), joined to
/// the test's network hub. Behind the licence check: only this test code signs its platform stand-in in.
/// </summary>
public sealed class TestClient : IDisposable
{
    private readonly AppDomain domain;
    public readonly Driver Game;

    /// <summary>A client started with the given command-line arguments (for example +connect HOST:PORT).</summary>
    public TestClient(string _name, ulong _steamId, params string[] _args)
    {
        this.domain = AppDomain.CreateDomain("client " + _name, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
        this.domain.SetData(Network.HubKey, Network.Hub);
        this.Game = (Driver)this.domain.CreateInstanceAndUnwrap(typeof(Driver).Assembly.FullName, typeof(Driver).FullName);
        this.Game.Start(Application.dataPath, _name, _steamId, _args);
    }

    /// <summary>Runs frames of the server and this client until the condition holds (TestWorld.RunUntil's bound).</summary>
    public bool RunUntil(Func<bool> _condition)
    {
        return TestWorld.RunUntil(_condition, this.Game.RunFrame);
    }

    public void Dispose()
    {
        this.Game.Stop();
        AppDomain.Unload(this.domain);
    }

    /// <summary>Sets the platform stand-in's private state: signed in and subscribed, or accepting tickets.</summary>
    public static void SetPlatform(string _type, string _field, object _value)
    {
        typeof(SteamAPI).Assembly.GetType("Steamworks." + _type).GetField(_field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, _value);
    }

    /// <summary>The client's side, run in its domain.</summary>
    public sealed class Driver : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        private readonly System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();

        public void Start(string _dataPath, string _name, ulong _steamId, string[] _args)
        {
            Application.logMessageReceivedThreaded += (_text, _trace, _type) => this.log.Add(_text);
            Application.SetDataPath(_dataPath);
            GameManager.IsDedicatedServer = false;
            SetPlatform("SteamAPI", "initialized", true);
            SetPlatform("SteamApps", "subscribed", true);
            SetPlatform("SteamUser", "loggedOn", true);
            SetPlatform("SteamUser", "steamId", new CSteamID(_steamId));
            SetPlatform("SteamFriends", "personaName", _name);
            Scene.LayOutClient();
            GameManager.Instance.gameStartup.ParseCommandLine(_args);
            EngineLoop.RunFrame();
            Steam.User.LoginToSteam((_user, _result, _message) => { });
        }

        public void Connect(int _port)
        {
            GameServerInfo info = new GameServerInfo();
            info.SetValue(GameInfoString.IP, "127.0.0.1");
            info.SetValue(GameInfoInt.Port, _port);
            ConnectionManager.Instance.Connect(info);
        }

        public void RunFrame()
        {
            EngineLoop.RunFrame();
        }

        public void Stop()
        {
            EngineLoop.Shutdown();
        }

        public int LocalPlayerId
        {
            get
            {
                World world = GameManager.Instance.World;
                EntityPlayerLocal player = world == null ? null : world.GetLocalPlayer();
                return player == null || !player.Spawned ? -1 : player.entityId;
            }
        }

        public string LocalPlayerPosition
        {
            get { return GameManager.Instance.World.GetLocalPlayer().GetPosition().ToString(); }
        }

        public int GetBlockType(int _x, int _y, int _z)
        {
            return GameManager.Instance.World.GetBlock(_x, _y, _z).type;
        }

        public void SetBlock(int _x, int _y, int _z, int _type)
        {
            GameManager.Instance.World.SetBlockRPC(new Vector3i(_x, _y, _z), new BlockValue((uint)_type));
        }

        /// <summary>The local player places the named block as its held item would.</summary>
        public void PlaceBlock(int _x, int _y, int _z, string _name)
        {
            World world = GameManager.Instance.World;
            BlockValue bv = Block.GetBlockValue(_name);
            bv.Block.PlaceBlock(world, new BlockPlacement.Result(0, new Vector3i(_x, _y, _z), bv), world.GetLocalPlayer());
        }

        /// <summary>What the local player sees on the block (its prompt and commands that can be chosen), or, with a command index, the result of choosing it.</summary>
        public string UseBlock(int _x, int _y, int _z, int _command)
        {
            World world = GameManager.Instance.World;
            Vector3i pos = new Vector3i(_x, _y, _z);
            BlockValue bv = world.GetBlock(pos);
            if (_command >= 0)
            {
                return bv.Block.OnBlockActivated(_command, world, 0, pos, bv, world.GetLocalPlayer()).ToString();
            }
            string text = bv.Block.GetActivationText(world, bv, 0, pos, world.GetLocalPlayer());
            foreach (BlockActivationCommand cmd in bv.Block.GetBlockActivationCommands(world, bv, 0, pos, world.GetLocalPlayer()))
            {
                text += cmd.enabled ? " " + cmd.text : string.Empty;
            }
            return text;
        }

        public bool IsLocked(int _x, int _y, int _z)
        {
            TileEntitySecure te = GameManager.Instance.World.GetTileEntity(0, new Vector3i(_x, _y, _z)) as TileEntitySecure;
            return te != null && te.IsLocked();
        }

        public void SetViewAndTimeScale(int _viewDistance, float _timeScale)
        {
            GamePrefs.Set(EnumGamePrefs.OptionsViewDistance, _viewDistance);
            Time.timeScale = _timeScale;
        }

        /// <summary>The distant prefab meshes shown: name, pieces and vertices of each.</summary>
        public string DistantPrefabs()
        {
            GameObject root = GameObject.Find("LODPrefabs");
            return root == null ? string.Empty : string.Join(";", root.transform.Cast<Transform>().Select(_t => _t.name + " " + _t.childCount + " " + _t.GetComponentsInChildren<MeshFilter>().Sum(_m => _m.mesh.vertexCount)));
        }

        /// <summary>The names of the sprites in the scene's item icon atlas.</summary>
        public string[] ItemIcons
        {
            get { return GameObject.Find("ItemIconAtlas").GetComponent<DynamicUIAtlas>().Sprites.Keys.ToArray(); }
        }

        public bool IsConnected
        {
            get { return Network.isClient; }
        }

        /// <summary>The lines the client logged that hold the text.</summary>
        public string[] LogLines(string _text)
        {
            return this.log.FindAll(_l => _l.Contains(_text)).ToArray();
        }

        /// <summary>The local player takes a quest whose treasure objective lies _distance blocks away, and starts it.</summary>
        public void RequestTreasurePoint(int _distance)
        {
            Quest quest = new Quest { ID = "treasure" };
            quest.Objectives.Add(new ObjectiveTreasureChest { OwnerQuest = quest, Value = _distance.ToString() });
            GameManager.Instance.World.GetLocalPlayer().QuestJournal.AddQuest(quest);
        }

        /// <summary>A description of the entity of the client's world: its class and, for a living one, whether it sleeps and the id of its attack target; null when there is none.</summary>
        public string DescribeEntity(int _entityId)
        {
            Entity entity = GameManager.Instance.World.GetEntity(_entityId);
            EntityAlive alive = entity as EntityAlive;
            return entity == null ? null : EntityClass.list[entity.entityClass].entityClassName + (alive == null ? string.Empty : " " + alive.IsSleeping + " " + alive.net_attackTargetId);
        }

        /// <summary>The temperature the client's map stats show, before the height's part.</summary>
        public float Temperature
        {
            get { return WeatherManager.theInstance.GetCurrentTemperatureValue(); }
        }

        public string TreasurePoint
        {
            get
            {
                string point;
                GameManager.Instance.World.GetLocalPlayer().QuestJournal.quests[0].DataVariables.TryGetValue("treasure_chest", out point);
                return point;
            }
        }
    }
}
