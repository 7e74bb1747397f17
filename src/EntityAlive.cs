using System.Collections.Generic;
using Legacy;
using UnityEngine;

/// <summary>
/// An entity that lives and dies: it has health, senses, targets and a home area, moves along its
/// navigator's paths at the speed of what it does, and decides with the AI task lists that its
/// class's properties build ("AITask-N" and "AITarget-N" name EAI&lt;value&gt; at priority N, with
/// "AITask-N.Param1"/".Param2") or with the utility AI packages its class names ("AIPackages").
/// The world ticks it: senses and tasks, navigation, then movement against the world's blocks.
/// </summary>
public class EntityAlive : Entity
{
    public EntityStats Stats = new EntityStats();

    /// <summary>The names of the utility AI packages the entity decides with.</summary>
    public List<string> AIPackages = new List<string>();

    public float speedWander = 1f;

    public float speedApproach = 2f;

    public float speedPanic = 3f;

    public int Health = 100;

    public bool isFeral;

    public BodyDamage bodyDamage;

    public Inventory inventory;

    public System.Random rand = new System.Random();

    /// <summary>The id of the entity it attacks, as the server sent it; -1 for none.</summary>
    public int net_attackTargetId = -1;

    /// <summary>True while it sleeps in its sleeper pose.</summary>
    public bool IsSleeping;

    public int lastSleeperPose;

    public bool IsSleeper;

    public bool IsSleeperDecoy;

    public Vector3 SleeperSpawnPosition;

    public Vector3 SleeperSpawnLookDir;

    public bool SleeperSupressLivingSounds;

    /// <summary>Noise at or above these volumes wakes a sleeper, or makes it groan.</summary>
    public float noiseWake = 40f;

    public float noiseGroan = 15f;

    /// <summary>The loudest player heard this tick (PlayerStealth sets it; cleared after the tick's senses).</summary>
    public EntityPlayer noisePlayer;

    public float noisePlayerVolume;

    public float noisePlayerDistance;

    public Vector3 ChaseReturnLocation;

    public Vector3 LastTargetPos;

    /// <summary>Feeding on a corpse; its model's animation shows it.</summary>
    public bool IsEating
    {
        get { return this.isEating; }
        set
        {
            this.isEating = value;
            if (this.emodel != null && this.emodel.avatarController != null)
            {
                this.emodel.avatarController.IsEating = value;
            }
        }
    }

    private bool isEating;

    public bool IsBreakingBlocks;

    public bool IsBreakingDoors;

    public bool Climbing;

    public bool Jumping;

    public int jumpTicks;

    public float stepHeight = 0.5f;

    public float speedForward;

    public float speedStrafe;

    public bool moving;

    /// <summary>The share of the intended horizontal move the last tick made (1 unhindered, 0 stopped).</summary>
    public float projectedMove = 1f;

    /// <summary>The wall the last move ran into; its normal is zero when none.</summary>
    public RaycastHit wallSurface;

    public CharacterController m_characterController;

    /// <summary>Ticks left during which a hit keeps it from moving on.</summary>
    public int hasBeenAttackedTime;

    /// <summary>Set when the player's stats changed and are to be sent on.</summary>
    public bool bPlayerStatsChanged;

    public PhysicsBodyInstance PhysicsBody;

    private bool isDead;

    private EntityAlive attackTarget;

    private int attackTargetTicks;

    private EntityAlive revengeTarget;

    private EntityAlive damagedTarget;

    private Vector3 investigatePosition;

    private int investigatePositionTicks;

    private int alertTicks;

    private int ticksNoPlayerAdjacent;

    private int soundTicks;

    private Vector3 lookPosition;

    private Vector3i homePosition;

    private int maxHomeDistance = -1;

    private float seeDistance = 30f;

    private PathNavigate navigator;

    private EntityMoveHelper moveHelper;

    private EntityJumpHelper jumpHelper;

    private EntityLookHelper lookHelper;

    private EntitySenses senses;

    private EAITaskList tasks = new EAITaskList();

    private EAITaskList targetTasks = new EAITaskList();

    private UAI.Context utilityAIContext;

    /// <summary>The home a territorial entity keeps to.</summary>
    public struct HomeArea
    {
        public Vector3i position;
    }

    protected virtual void Awake()
    {
        this.navigator = new PathNavigate(this);
        this.moveHelper = new EntityMoveHelper(this);
        this.jumpHelper = new EntityJumpHelper(this);
        this.lookHelper = new EntityLookHelper(this);
        this.senses = new EntitySenses(this);
        this.inventory = new Inventory(this);
    }

    /// <summary>Health, senses, speeds, the held item, the task lists and the AI packages from the class's properties.</summary>
    public override void Init(int _entityClass)
    {
        base.Init(_entityClass);
        EntityClass ec = EntityClass.list[_entityClass];
        DynamicProperties props = ec.Properties;
        this.Health = props.Contains("MaxHealth") ? (int)props.GetFloat("MaxHealth") : this.Health;
        this.seeDistance = props.Contains("SightRange") ? props.GetFloat("SightRange") : this.seeDistance;
        this.speedWander = props.Contains("MoveSpeed") ? props.GetFloat("MoveSpeed") : this.speedWander;
        this.speedApproach = props.Contains("MoveSpeedAggro") ? props.GetFloat("MoveSpeedAggro") : this.speedApproach;
        this.speedPanic = props.Contains("MoveSpeedPanic") ? props.GetFloat("MoveSpeedPanic") : this.speedPanic;
        string value;
        if (props.Values.TryGetValue("HandItem", out value))
        {
            this.inventory.SetHoldingItem(ItemClass.GetItemClass(value));
        }
        if (props.Values.TryGetValue("AIPackages", out value))
        {
            this.AIPackages.AddRange(value.Split(','));
        }
        for (int prio = 0; prio < 32; prio++)
        {
            this.addTask(this.tasks, props, "AITask-" + prio, prio);
            this.addTask(this.targetTasks, props, "AITarget-" + prio, prio);
        }
        this.emodel = this.GetComponentInChildren<EModel>();
    }

    private void addTask(EAITaskList _list, DynamicProperties _props, string _name, int _prio)
    {
        string className;
        if (!_props.Values.TryGetValue(_name, out className))
        {
            return;
        }
        EAIBase task = (EAIBase)System.Activator.CreateInstance(System.Type.GetType("EAI" + className, true));
        task.SetEntity(this);
        string par;
        if (_props.Values.TryGetValue(_name + ".Param1", out par))
        {
            task.SetPar1(par);
        }
        if (_props.Values.TryGetValue(_name + ".Param2", out par))
        {
            task.SetPar2(par);
        }
        _list.AddTask(_prio, task);
    }

    /// <summary>Binds the body colliders of the class's physics-body layout to the model the object holds now (under its "Model" child).</summary>
    protected virtual void Start()
    {
        string layoutName;
        EntityClass ec = EntityClass.list[this.entityClass];
        PhysicsBodyLayout layout = ec != null && ec.Properties.Values.TryGetValue("PhysicsBody", out layoutName) ? PhysicsBodyLayout.Find(layoutName) : null;
        if (layout != null && this.emodel != null)
        {
            this.PhysicsBody = new PhysicsBodyInstance(this.emodel.transform.Find("Model"), layout, this.isDead ? EnumColliderMode.Radgdoll : EnumColliderMode.Collision);
        }
    }

    public PathNavigate getNavigator()
    {
        return this.navigator;
    }

    public EntityMoveHelper getMoveHelper()
    {
        return this.moveHelper;
    }

    public EntityJumpHelper getJumpHelper()
    {
        return this.jumpHelper;
    }

    public EntitySenses GetEntitySenses()
    {
        return this.senses;
    }

    public System.Random GetRandom()
    {
        return this.rand;
    }

    public float GetWanderSpeed()
    {
        return this.speedWander;
    }

    public float GetApproachSpeed()
    {
        return this.speedApproach;
    }

    public float GetPanicSpeed()
    {
        return this.speedPanic;
    }

    public float GetSeeDistance()
    {
        return this.seeDistance;
    }

    private string entityName;

    /// <summary>The entity's name: the one set (a local player's, on its machine), else its class's.</summary>
    public string EntityName
    {
        get { return this.entityName ?? EntityClass.list[this.entityClass].entityClassName; }
        set { this.entityName = value; }
    }

    /// <summary>True while it aims down its gun's sights.</summary>
    public bool AimingGun;

    public override bool IsDead()
    {
        return this.isDead;
    }

    public bool IsAlive()
    {
        return !this.isDead;
    }

    /// <summary>It dies: its body colliders turn to a ragdoll and it keeps lying as a corpse.</summary>
    public virtual void Kill(DamageResponse _dmResponse)
    {
        this.isDead = true;
        this.Health = 0;
        this.attackTarget = null;
        this.navigator.clearPathEntity();
        this.moveHelper.stop();
        if (this.PhysicsBody != null)
        {
            this.PhysicsBody.SetColliderMode(EnumColliderType.All, EnumColliderMode.Radgdoll);
        }
    }

    /// <summary>
    /// Damage from the source: health drops (to death at 0), the entity is kept from moving for a
    /// few ticks, the attacker becomes its revenge target and records this entity as the one it hit.
    /// Returns the damage done.
    /// </summary>
    public virtual int DamageEntity(DamageSource _damageSource, int _strength, bool _criticalHit, float _impulseScale)
    {
        if (this.isDead || _strength <= 0)
        {
            return 0;
        }
        this.Health -= _strength;
        this.hasBeenAttackedTime = 10;
        EntityAlive attacker = this.world == null ? null : this.world.GetEntity(_damageSource.getEntityId()) as EntityAlive;
        if (attacker != null && attacker != this)
        {
            this.SetRevengeTarget(attacker);
            attacker.damagedTarget = this;
        }
        if (this.Health <= 0)
        {
            this.Kill(DamageResponse.New(true));
        }
        return _strength;
    }

    /// <summary>It lies down to sleep in the given pose (the server's clients are told).</summary>
    public virtual void TriggerSleeperPose(int _pose)
    {
        this.IsSleeping = true;
        this.lastSleeperPose = _pose;
        if (this.isServer())
        {
            ConnectionManager.Instance.SendPackage(new NetPackageSleeperPose(this.entityId, (byte)_pose), true);
        }
    }

    /// <summary>True where the entity lives in the server's world, which tells the clients of its changes.</summary>
    private bool isServer()
    {
        return this.world != null && !this.world.IsRemote();
    }

    /// <summary>A sleeper that gave up its chase lies down again in its pose.</summary>
    public void ResumeSleeperPose()
    {
        this.TriggerSleeperPose(this.lastSleeperPose);
    }

    /// <summary>A sleeper wakes up (the server's clients are told); one that is awake stays as it is.</summary>
    public void ConditionalTriggerSleeperWakeUp()
    {
        if (this.IsSleeping && this.isServer())
        {
            ConnectionManager.Instance.SendPackage(new NetPackageSleeperWakeup(this.entityId), true);
        }
        this.IsSleeping = false;
    }

    public bool sleepingOrWakingUp
    {
        get { return this.IsSleeping; }
    }

    /// <summary>
    /// Whether a sleeper that sees a player at _distance, lit at _lightLevel (0-200), wakes (within
    /// half its sight range scaled by the light) or only groans (within its sight range so scaled).
    /// </summary>
    public void GetSleeperSightScale(float _distance, float _lightLevel, out bool _wake, out bool _groan)
    {
        float range = this.seeDistance * Mathf.Clamp01(_lightLevel / 100f);
        _wake = _distance <= range * 0.5f;
        _groan = !_wake && _distance <= range;
    }

    /// <summary>A player lit at _lightLevel (0-200) is seen within the sight range scaled by light/50.</summary>
    public bool CanSeeStealth(float _distance, float _lightLevel)
    {
        return _distance <= this.seeDistance * Mathf.Clamp01(_lightLevel / 50f);
    }

    public void Groan()
    {
        this.livingSound("zombie_groan");
    }

    public void Snore()
    {
        this.livingSound("zombie_snore");
    }

    private void livingSound(string _sound)
    {
        if (!this.SleeperSupressLivingSounds && this.soundTicks <= 0)
        {
            this.soundTicks = 100;
            this.PlayOneShot(_sound);
        }
    }

    public void PlayGiveUpSound()
    {
        this.PlayOneShot("zombie_giveup");
    }

    /// <summary>A sound at the entity, sent by the server to the clients near it.</summary>
    public void PlayOneShot(string _sound)
    {
        if (GameManager.Instance != null && this.world != null && !this.world.IsRemote())
        {
            GameManager.Instance.PlaySoundAtPositionServer(this.position, _sound, AudioRolloffMode.Logarithmic, 32, this.entityId);
        }
    }

    public EntityAlive GetAttackTarget()
    {
        return this.attackTarget;
    }

    /// <summary>The entity to attack, for _attackTargetTime ticks; the server's clients are told of a new one.</summary>
    public void SetAttackTarget(EntityAlive _attackTarget, int _attackTargetTime)
    {
        if (_attackTarget != this.attackTarget && this.isServer())
        {
            ConnectionManager.Instance.SendPackage(new NetPackageSetAttackTarget(this.entityId, _attackTarget == null ? -1 : _attackTarget.entityId), true);
        }
        this.attackTarget = _attackTarget;
        this.attackTargetTicks = _attackTargetTime;
        if (_attackTarget != null)
        {
            this.LastTargetPos = _attackTarget.GetPosition();
        }
    }

    public EntityAlive GetRevengeTarget()
    {
        return this.revengeTarget;
    }

    public void SetRevengeTarget(EntityAlive _target)
    {
        this.revengeTarget = _target;
    }

    /// <summary>The entity this one hit last, until cleared.</summary>
    public EntityAlive GetDamagedTarget()
    {
        return this.damagedTarget;
    }

    public void ClearDamagedTarget()
    {
        this.damagedTarget = null;
    }

    public bool HasInvestigatePosition
    {
        get { return this.investigatePositionTicks > 0 && this.investigatePosition != Vector3.zero; }
    }

    public Vector3 InvestigatePosition
    {
        get { return this.investigatePosition; }
    }

    /// <summary>A spot to go and look at, for _ticks ticks.</summary>
    public void SetInvestigatePosition(Vector3 _pos, int _ticks)
    {
        this.investigatePosition = _pos;
        this.investigatePositionTicks = _ticks;
    }

    /// <summary>True while the entity knows of an enemy near it.</summary>
    public bool IsAlert
    {
        get { return this.alertTicks > 0; }
    }

    public void SetAlertTime(int _ticks)
    {
        this.alertTicks = _ticks;
    }

    /// <summary>Ticks since a player was within 48 blocks.</summary>
    public int GetTicksNoPlayerAdjacent()
    {
        return this.ticksNoPlayerAdjacent;
    }

    public void SetLookPosition(Vector3 _pos)
    {
        this.lookPosition = _pos;
    }

    public Vector3 getHeadPosition()
    {
        return new Vector3(this.position.x, this.boundingBox.max.y - 0.2f, this.position.z);
    }

    /// <summary>Whether the head sees the entity's head: within sight range and no block between.</summary>
    public bool CanSee(EntityAlive _entity)
    {
        return _entity != null && this.senses.CanSee(_entity);
    }

    public bool CanSee(Vector3 _pos)
    {
        Vector3 head = this.getHeadPosition();
        float distance = Vector3.Distance(head, _pos);
        return distance <= this.seeDistance && !Voxel.Raycast(this.world, new Ray(head, _pos - head), distance, 65536, 0f);
    }

    public HomeArea getHomePosition()
    {
        return new HomeArea { position = this.homePosition };
    }

    public int getMaximumHomeDistance()
    {
        return this.maxHomeDistance;
    }

    public void setHomeArea(Vector3i _pos, int _maxDistance)
    {
        this.homePosition = _pos;
        this.maxHomeDistance = _maxDistance;
    }

    public void detachHome()
    {
        this.maxHomeDistance = -1;
    }

    /// <summary>Without a home every position is within it.</summary>
    public bool isWithinHomeDistance(int _x, int _y, int _z)
    {
        if (this.maxHomeDistance < 0)
        {
            return true;
        }
        float dx = _x - this.homePosition.x;
        float dy = _y - this.homePosition.y;
        float dz = _z - this.homePosition.z;
        return dx * dx + dy * dy + dz * dz < this.maxHomeDistance * this.maxHomeDistance;
    }

    public bool isWithinHomeDistanceCurrentPosition()
    {
        Vector3i pos = World.worldToBlockPos(this.position);
        return this.isWithinHomeDistance(pos.x, pos.y, pos.z);
    }

    public float YawForTarget(EntityAlive _target)
    {
        return this.YawForTarget(_target.GetPosition());
    }

    public float YawForTarget(Vector3 _pos)
    {
        return Mathf.Atan2(_pos.x - this.position.x, _pos.z - this.position.z) * Mathf.Rad2Deg;
    }

    /// <summary>Turns toward _yaw by at most _speed degrees (30 when 0), or at once.</summary>
    public void SeekYaw(float _yaw, float _speed, bool _bInstant)
    {
        this.rotation.y = _bInstant ? _yaw : UpdateRotation(this.rotation.y, _yaw, _speed > 0f ? _speed : 30f);
    }

    public void RotateTo(float _x, float _y, float _z, float _maxYaw, float _maxPitch)
    {
        Vector3 head = this.getHeadPosition();
        this.rotation.y = UpdateRotation(this.rotation.y, this.YawForTarget(new Vector3(_x, _y, _z)), _maxYaw);
        float horizontal = Mathf.Sqrt((_x - head.x) * (_x - head.x) + (_z - head.z) * (_z - head.z));
        this.rotation.x = UpdateRotation(this.rotation.x, Mathf.Atan2(_y - head.y, horizontal) * Mathf.Rad2Deg, _maxPitch);
    }

    public void RotateTo(EntityAlive _entity, float _maxYaw, float _maxPitch)
    {
        Vector3 head = _entity.getHeadPosition();
        this.RotateTo(head.x, head.y, head.z, _maxYaw, _maxPitch);
    }

    /// <summary>_current turned toward _target by at most _maxDelta degrees.</summary>
    public static float UpdateRotation(float _current, float _target, float _maxDelta)
    {
        return _current + Mathf.Clamp(Mathf.DeltaAngle(_current, _target), -_maxDelta, _maxDelta);
    }

    public void setMoveForward(float _speed)
    {
        this.speedForward = _speed;
    }

    public void setMoveForwardWithModifier(float _speed, bool _climbing)
    {
        this.speedForward = _speed;
        this.Climbing = _climbing;
    }

    public bool CanEntityJump()
    {
        return this.onGround && !this.IsSleeping;
    }

    private Block blockAt(float _y)
    {
        return this.world == null ? null : Block.list[this.world.GetBlock(World.worldToBlockPos(new Vector3(this.position.x, _y, this.position.z))).type];
    }

    /// <summary>How much of its height stands in liquid: 0, 0.5 (feet) or 1 (feet and head).</summary>
    public float GetWaterLevel()
    {
        Block feet = this.blockAt(this.position.y + 0.1f);
        Block head = this.blockAt(this.boundingBox.max.y - 0.1f);
        return (feet != null && feet.blockMaterial != null && feet.blockMaterial.IsLiquid ? 0.5f : 0f) + (head != null && head.blockMaterial != null && head.blockMaterial.IsLiquid ? 0.5f : 0f);
    }

    public bool IsInWater()
    {
        return this.GetWaterLevel() > 0f;
    }

    /// <summary>Liquid that burns: its material's damage category is fire.</summary>
    public bool IsInLava()
    {
        Block feet = this.blockAt(this.position.y + 0.1f);
        return feet != null && feet.blockMaterial != null && feet.blockMaterial.IsLiquid && feet.blockMaterial.DamageCategory == "fire";
    }

    /// <summary>The tasks of its target list of type T, or null when it has none.</summary>
    public T[] GetTargetTasks<T>() where T : EAIBase
    {
        List<T> found = new List<T>();
        foreach (EAITaskEntry entry in this.targetTasks.Tasks)
        {
            if (entry.action is T)
            {
                found.Add((T)entry.action);
            }
        }
        return found.Count > 0 ? found.ToArray() : null;
    }

    /// <summary>True when a task of the entity vetoes walking the path.</summary>
    public bool IsPathUsageBlocked(PathEntity _path)
    {
        foreach (EAITaskEntry entry in this.tasks.Tasks)
        {
            if (entry.action.IsPathUsageBlocked(_path))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>Ticks between swings of the held item (its first action's delay), 20 without one.</summary>
    public int GetAttackTimeoutTicks()
    {
        ItemActionAttack action = this.inventory.holdingItem == null ? null : this.inventory.holdingItem.Actions[0] as ItemActionAttack;
        return action == null ? 20 : Mathf.Max(1, Mathf.RoundToInt(action.Delay * 20f));
    }

    /// <summary>Swings the held item: pressing hits at once; releasing ends the swing.</summary>
    public bool Attack(bool _bAttackReleased)
    {
        ItemAction action = this.inventory.holdingItem == null ? null : this.inventory.holdingItem.Actions[0];
        if (this.isDead || action == null)
        {
            return false;
        }
        action.ExecuteAction(this.inventory.holdingItemData.actionData[0], _bAttackReleased);
        return true;
    }

    /// <summary>The direction the head faces (yaw and pitch).</summary>
    public Vector3 GetLookVector()
    {
        float yaw = this.rotation.y * Mathf.Deg2Rad;
        float pitch = this.rotation.x * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(yaw) * Mathf.Cos(pitch), Mathf.Sin(pitch), Mathf.Cos(yaw) * Mathf.Cos(pitch));
    }

    /// <summary>The entity a swing of the held item would hit now: the first collider on the look ray within reach, unless a block is nearer.</summary>
    public Entity GetTargetIfAttackedNow()
    {
        ItemAction action = this.inventory.holdingItem == null ? null : this.inventory.holdingItem.Actions[0];
        float range = action == null ? 0f : action.Range;
        Ray ray = new Ray(this.getHeadPosition(), this.GetLookVector());
        BoxCollider own = this.GetComponent<BoxCollider>();
        bool ownEnabled = own != null && own.enabled;
        if (own != null)
        {
            own.enabled = false;
        }
        RaycastHit hit;
        bool found = Physics.Raycast(ray, out hit, range, Physics.DefaultRaycastLayers);
        if (own != null)
        {
            own.enabled = ownEnabled;
        }
        if (!found || Voxel.Raycast(this.world, ray, hit.distance, 65536, 0f))
        {
            return null;
        }
        Transform root = RootTransformRefEntity.FindEntityUpwards(hit.transform);
        return root == null ? null : root.GetComponent<Entity>();
    }

    /// <summary>
    /// One tick: counters, then (alive, on the server) the AI: target tasks, tasks, the utility AI,
    /// navigation, move, look and jump helpers; then the move of the tick.
    /// </summary>
    public override void OnUpdateEntity()
    {
        this.countDown();
        if (!this.isDead && this.world != null && !this.world.IsRemote())
        {
            this.updateTasks();
        }
        this.noisePlayer = null;
        this.noisePlayerVolume = 0f;
        this.moveEntity();
    }

    private void countDown()
    {
        if (this.attackTargetTicks > 0 && --this.attackTargetTicks == 0)
        {
            this.SetAttackTarget(null, 0);
        }
        if (this.attackTarget != null && this.attackTarget.IsDead() && !this.IsEating && this.attackTargetTicks > 200)
        {
            this.attackTargetTicks = 200;
        }
        if (this.investigatePositionTicks > 0)
        {
            this.investigatePositionTicks--;
        }
        if (this.alertTicks > 0)
        {
            this.alertTicks--;
        }
        if (this.hasBeenAttackedTime > 0)
        {
            this.hasBeenAttackedTime--;
        }
        if (this.soundTicks > 0)
        {
            this.soundTicks--;
        }
        if (this.jumpTicks > 0)
        {
            this.jumpTicks--;
        }
        EntityPlayer player = this.world == null ? null : this.world.GetClosestPlayer(this, 48f, false);
        this.ticksNoPlayerAdjacent = player == null ? this.ticksNoPlayerAdjacent + 1 : 0;
    }

    protected virtual void updateTasks()
    {
        this.senses.ClearIfExpired();
        this.targetTasks.OnUpdateTasks();
        this.tasks.OnUpdateTasks();
        if (this.AIPackages.Count > 0)
        {
            if (this.utilityAIContext == null)
            {
                this.utilityAIContext = new UAI.Context(this);
            }
            UAI.UAIBase.Update(this.utilityAIContext);
        }
        this.navigator.onUpdateNavigation();
        this.moveHelper.onUpdateMoveHelper();
        this.lookHelper.onUpdateLook();
        this.jumpHelper.doJump();
    }

    /// <summary>
    /// Walks forward at speedForward (blocks a second, 20 ticks a second) along its yaw, jumps,
    /// falls, and stops at blocks that block movement, axis by axis.
    /// </summary>
    protected virtual void moveEntity()
    {
        if (this.world == null)
        {
            return;
        }
        float yaw = this.rotation.y * Mathf.Deg2Rad;
        float step = this.isDead || this.hasBeenAttackedTime > 0 ? 0f : this.speedForward * 0.05f;
        this.motion.x = Mathf.Sin(yaw) * step;
        this.motion.z = Mathf.Cos(yaw) * step;
        if (this.Jumping && this.onGround && this.jumpTicks <= 0)
        {
            this.motion.y = 0.42f;
            this.jumpTicks = 10;
        }
        this.motion.y = (this.motion.y - 0.08f) * 0.98f;
        Vector3 wanted = this.motion;
        this.isCollidedHorizontally = false;
        this.wallSurface = default(RaycastHit);
        for (int axis = 1; axis < 4; axis++)
        {
            int i = axis % 3;
            Vector3 delta = Vector3.zero;
            delta[i] = this.motion[i];
            if (delta[i] == 0f)
            {
                continue;
            }
            Bounds box = this.boundingBox;
            box.center += delta;
            if (this.collides(box))
            {
                if (i == 1)
                {
                    this.onGround = delta.y < 0f;
                    if (this.onGround)
                    {
                        this.position.y = Mathf.Floor(this.position.y + 0.001f);
                    }
                }
                else
                {
                    this.isCollidedHorizontally = true;
                    Vector3 normal = Vector3.zero;
                    normal[i] = -Mathf.Sign(delta[i]);
                    this.wallSurface = new RaycastHit { point = this.position, distance = 0f, normal = normal };
                }
                this.motion[i] = 0f;
                continue;
            }
            if (i == 1)
            {
                this.onGround = false;
            }
            this.position += delta;
        }
        float wantedXZ = wanted.x * wanted.x + wanted.z * wanted.z;
        this.projectedMove = wantedXZ > 0f ? Mathf.Sqrt((this.motion.x * this.motion.x + this.motion.z * this.motion.z) / wantedXZ) : 1f;
        this.moving = this.motion.x * this.motion.x + this.motion.z * this.motion.z > 1e-6f;
        this.transform.position = this.position;
    }

    private bool collides(Bounds _box)
    {
        Vector3 min = _box.min;
        Vector3 max = _box.max;
        for (int x = Mathf.FloorToInt(min.x); x <= Mathf.FloorToInt(max.x - 0.001f); x++)
        {
            for (int y = Mathf.FloorToInt(min.y); y <= Mathf.FloorToInt(max.y - 0.001f); y++)
            {
                for (int z = Mathf.FloorToInt(min.z); z <= Mathf.FloorToInt(max.z - 0.001f); z++)
                {
                    Vector3i pos = new Vector3i(x, y, z);
                    BlockValue bv = this.world.GetBlock(pos);
                    if (this.world.GetChunkFromWorldPos(pos) == null || Block.list[bv.type].IsMovementBlocked(this.world, pos, bv, BlockFace.None))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
