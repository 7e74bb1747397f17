/*
 * Drives an in-game spawn window that places entities, spawn points and sleeper volumes where the
 * camera's center ray hits the world. Init binds the buttons, the toggles and the rows of the
 * entity list. On the first open, OnOpen fills those rows with entity classes that users may
 * create, and each row's press handler calls spawnEntity with its class id. spawnEntity creates
 * the entities directly when running as server; otherwise it sends a console command to the
 * server. The Dynamic, StaticSpawner and Biome toggles act as a group that chooses the spawner
 * source given to each entity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class XUiC_SpawnMenu : XUiController
{
    public XUiC_SpawnMenu()
    {
    }

    public override void Init()
    {
        base.Init();
        // The static ID takes its value only when Init runs, so before that it is still an empty
        // string.
        ID = WindowGroup.ID;

        this.btnAddSpawnPoint = base.GetChildById(A.US.ZZ(288712));
        // Each button's press is taken from a child found by the same shared id inside that
        // button.
        this.btnAddSpawnPoint.GetChildById(A.US.ZZ(272848)).OnPress += this.AddSpawnPoint_OnConfirm;
        
        this.btnClearTraders = base.GetChildById(A.US.ZZ(288749));
        this.btnClearTraders.GetChildById(A.US.ZZ(272848)).OnPress += this.BtnClearTraders_OnConfirm;
        
        this.btnAddSleeperVolume = base.GetChildById(A.US.ZZ(288782));
        this.btnAddSleeperVolume.GetChildById(A.US.ZZ(272848)).OnPress += this.AddSleeperVolume_OnConfirm;
        
        this.btnResetLandclaims = base.GetChildById(A.US.ZZ(288815));
        this.btnResetLandclaims.GetChildById(A.US.ZZ(272848)).OnPress += this.BtnResetLandclaims_OnConfirm;
        
        this.spawn_Facing = base.GetChildById(A.US.ZZ(288850)).GetChildByType<XUiC_ToggleButton>();
        this.spawn_Facing.OnValueChanged += this.SpawnFacing_OnValueChanged;
        
        this.spawn_Multiple = base.GetChildById(A.US.ZZ(288881)).GetChildByType<XUiC_ToggleButton>();
        this.spawn_Multiple.OnValueChanged += this.SpawnMultiple_OnValueChanged;

        this.spawn_Dynamic = base.GetChildById(A.US.ZZ(288908)).GetChildByType<XUiC_ToggleButton>();
        this.spawn_Dynamic.OnValueChanged += this.SpawnDynamic_OnValueChanged;

        this.spawn_StaticSpawner = base.GetChildById(A.US.ZZ(288943)).GetChildByType<XUiC_ToggleButton>();
        this.spawn_StaticSpawner.OnValueChanged += this.SpawnStaticSpawner_OnValueChanged;

        this.spawn_Biome = base.GetChildById(A.US.ZZ(288976)).GetChildByType<XUiC_ToggleButton>();
        this.spawn_Biome.OnValueChanged += this.SpawnBiome_OnValueChanged;

        // The children of this container become the entity rows in order, and their count caps how
        // many entity classes the menu can list.
        XUiController childById5 = base.GetChildById(A.US.ZZ(289007));
        this.EntityElements = new XUiController[childById5.Children.Count];
        for (int i = 0; i < childById5.Children.Count; i++)
        {
            this.EntityElements[i] = childById5.Children[i];
        }
    }

    private void AddSpawnPoint_OnConfirm(XUiController _sender, OnPressEventArgs _e)
    {
        Vector3 b = calcSpawnPosition();
        // calcSpawnPosition returns Vector3.zero when the ray hits nothing, so a zero result means
        // no target; a real hit exactly at the world origin is treated the same way.
        if (!b.Equals(Vector3.zero))
        {
            Vector3i blockPosition = World.worldToBlockPos(b);
            GameManager.Instance.GetSpawnPointList().Add(new SpawnPoint(blockPosition));
            // The selection box is one block in size and is keyed by the position's string form,
            // so each spawn point gets its own marker.
            SelectionBoxManager.Instance.AddSelectionBox(A.US.ZZ(247240), string.Empty + blockPosition, blockPosition, Vector3i.one, true);
            SelectionBoxManager.Instance.SetActive(A.US.ZZ(247240), string.Empty + blockPosition, true);
        }
    }

    private void BtnClearTraders_OnConfirm(XUiController _sender, OnPressEventArgs _e)
    {
    }

    private void AddSleeperVolume_OnConfirm(XUiController _sender, OnPressEventArgs _e)
    {
        Vector3 b = calcSpawnPosition();
        if (b.Equals(Vector3.zero))
        {
            return;
        }
        Vector3i blockPosition = World.worldToBlockPos(b);
        // Only the first chunk cluster's decorator is used, and with no decorator nothing is
        // added.
        DynamicPrefabDecorator dynamicPrefabDecorator = GameManager.Instance.World.ChunkClusters[0].ChunkProvider.GetDynamicPrefabDecorator();
        if (dynamicPrefabDecorator == null)
        {
            return;
        }
        List<PrefabInstance> prefabs = dynamicPrefabDecorator.GetPrefabs();
        PrefabInstance prefabInstance = GameUtils.FindPrefabForBlockPos(prefabs, blockPosition);
        if (prefabInstance != null)
        {
            Vector3i size = new Vector3i(15, 3, 15);
            // The volume is 15x3x15, and its offset is relative to the prefab's bounding box minus
            // (7,0,7), because integer division makes 15/2 equal 7. This centers the volume
            // horizontally on the hit block with its floor at that block's height. For example, a
            // hit at (107,50,207) with the prefab at (100,40,200) gives an offset of (0,10,0).
            prefabInstance.prefab.AddSleeperVolume(prefabInstance.filename, prefabInstance.boundingBoxPosition, blockPosition - prefabInstance.boundingBoxPosition - new Vector3i(size.x / 2, 0, size.z / 2), size, GameStageGroup.defaultGroupName);
        }
    }

    private void BtnResetLandclaims_OnConfirm(XUiController _sender, OnPressEventArgs _e)
    {
    }

    private void SpawnFacing_OnValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
    }

    private void SpawnMultiple_OnValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
    }

    private void SpawnDynamic_OnValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
        // Switching this toggle on switches the other two off, and switching it off switches it
        // straight back on, so pressing a selected toggle cannot clear it.
        if (_newValue)
        {
            this.spawn_StaticSpawner.Value = false;
            this.spawn_Biome.Value = false;
            return;
        }
        this.spawn_Dynamic.Value = true;
    }

    private void SpawnStaticSpawner_OnValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
        if (_newValue)
        {
            this.spawn_Dynamic.Value = false;
            this.spawn_Biome.Value = false;
            return;
        }
        this.spawn_StaticSpawner.Value = true;
    }

    private void SpawnBiome_OnValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
        if (_newValue)
        {
            this.spawn_Dynamic.Value = false;
            this.spawn_StaticSpawner.Value = false;
            return;
        }
        this.spawn_Biome.Value = true;
    }

    private void spawnEntity(int _index)
    {
        Vector3 vector = this.calcSpawnPosition();
        if (vector.Equals(Vector3.zero))
        {
            // With no hit, the spawn point falls back to 10 units ahead along the screen-center
            // ray.
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
            vector = ray.origin + ray.direction * 10f;
        }
        // Raises the spawn point by one unit above the target.
        vector += Vector3.up;
        // Only yaw is used. With Facing on, the entity is turned half a turn from the camera's
        // heading.
        Vector3 v = new Vector3(0f, (!this.spawn_Facing.Value) ? Camera.main.transform.eulerAngles.y : (Camera.main.transform.eulerAngles.y + 180f), 0f);
        EnumSpawnerSource spawnerSource = EnumSpawnerSource.Unknown;
        // The checks run in order, so if several toggles are on, the last match wins; with none
        // on, the source stays Unknown.
        if (this.spawn_Dynamic.Value)
        {
            spawnerSource = EnumSpawnerSource.Dynamic;
        }
        if (this.spawn_StaticSpawner.Value)
        {
            spawnerSource = EnumSpawnerSource.StaticSpawner;
        }
        if (this.spawn_Biome.Value)
        {
            spawnerSource = EnumSpawnerSource.Biome;
        }
        if (Steam.Network.IsServer)
        {
            int i = 0;
            // When Multiple is on, the loop places 25 entities at the same spot; otherwise it
            // breaks after the first one.
            while (i < 25)
            {
                Entity entity = EntityFactory.CreateEntity(_index, vector, v);
                entity.SetSpawnerSource(spawnerSource);
                SetupPartData(entity);
                GameManager.Instance.World.SpawnEntityInWorld(entity);
                if (!this.spawn_Multiple.Value)
                {
                    break;
                }
                i++;
            }
            return;
        }
        // A client sends a console command with the class name, position, a multiple flag,
        // rotation and source. The numbers are formatted culture-invariant so the server parses
        // the same decimal separator.
        SingletonMonoBehaviour<ConnectionManager>.Instance.SendToServer(new NetPackageConsoleCmdServer(GameManager.Instance.World.GetLocalPlayerId(), A.US.ZZ(289024) + EntityClass.list[_index].entityClassName + A.US.ZZ(230861) + vector.x.ToCultureInvariantString() + A.US.ZZ(5112) + vector.y.ToCultureInvariantString() + A.US.ZZ(5112) + vector.z.ToCultureInvariantString() + A.US.ZZ(5112) + ((!this.spawn_Multiple.Value) ? A.US.ZZ(23591) : A.US.ZZ(289055)) + A.US.ZZ(5112) + v.x.ToCultureInvariantString() + A.US.ZZ(5112) + v.y.ToCultureInvariantString() + A.US.ZZ(5112) + v.z.ToCultureInvariantString() + A.US.ZZ(5112) + spawnerSource.ToString()), false);
    }

    private Vector3 calcSpawnPosition()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
        // Moves the ray origin 0.1 units forward along the camera's facing before casting, which
        // has a range of 100 units.
        ray.origin = ray.origin + Camera.main.transform.forward * 0.1f;
        if (Voxel.Raycast(GameManager.Instance.World, ray, 100f, 4095, 0f))
        {
            return Voxel.voxelRayHitInfo.hit.pos;
        }
        return Vector3.zero;
    }

    private void SetupPartData(Entity _entity)
    {
        // Only vehicles get their part data filled in before they enter the world.
        if (_entity != null && _entity is EntityVehicle)
        {
            ((EntityVehicle)_entity).PopulatePartData();
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // The list and its press handlers are built only once, so handlers are not stacked on
        // later opens.
        if (!this.isInit)
        {
            this.isInit = true;
            this.spawn_Dynamic.Value = true;
            // Names are sorted ignoring case. Add throws if two allowed classes share a name that
            // differs only in case.
            SortedDictionary<string, int> sortedDictionary = new SortedDictionary<string, int>(StringComparer.CurrentCultureIgnoreCase);
            foreach (int num in EntityClass.list.Keys)
            {
                if (EntityClass.list[num].bAllowUserInstantiate)
                {
                    sortedDictionary.Add(EntityClass.list[num].entityClassName, num);
                }
            }
            this.entityOffsetIndex = 0;
            foreach (KeyValuePair<string, int> keyValuePair in sortedDictionary)
            {
                // Classes beyond the number of rows are left out of the menu.
                if (this.entityOffsetIndex < this.EntityElements.Length)
                {
                    // Copying the id into a local inside the loop gives each closure its own class
                    // id.
                    int i = keyValuePair.Value;
                    (this.EntityElements[this.entityOffsetIndex].GetChildById(A.US.ZZ(287224)).ViewComponent as XUiV_Label).Text = keyValuePair.Key.SeparateCamelCase();
                    this.EntityElements[this.entityOffsetIndex].GetChildById(A.US.ZZ(272848)).OnPress += delegate (XUiController _sender, OnPressEventArgs _e)
                    {
                        this.spawnEntity(i);
                    };
                    this.entityOffsetIndex++;
                }
            }
        }
        // Rows left without an entity are hidden on every open.
        if (this.entityOffsetIndex < this.EntityElements.Length)
        {
            for (int j = this.entityOffsetIndex; j < this.EntityElements.Length; j++)
            {
                this.EntityElements[j].ViewComponent.IsVisible = false;
            }
        }
        // Clients see only the entity rows; the four world-edit buttons are hidden.
        if (!Steam.Network.IsServer)
        {
            this.btnClearTraders.ViewComponent.IsVisible = false;
            this.btnAddSpawnPoint.ViewComponent.IsVisible = false;
            this.btnResetLandclaims.ViewComponent.IsVisible = false;
            this.btnAddSleeperVolume.ViewComponent.IsVisible = false;
        }
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
    }

    public static string ID = string.Empty;

    private bool isInit;

    private int entityOffsetIndex;

    private XUiController[] EntityElements;

    private XUiController btnAddSpawnPoint;

    private XUiController btnClearTraders;

    private XUiController btnAddSleeperVolume;

    private XUiController btnResetLandclaims;

    private XUiC_ToggleButton spawn_Facing;

    private XUiC_ToggleButton spawn_Multiple;

    private XUiC_ToggleButton spawn_Dynamic;

    private XUiC_ToggleButton spawn_StaticSpawner;

    private XUiC_ToggleButton spawn_Biome;
}
