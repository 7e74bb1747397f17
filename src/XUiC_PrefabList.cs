/*
 * Drives the prefab editing panel. Picking a folder fills the file list, and picking a file
 * enables the confirm button. Confirming, double-clicking a file or pressing the port button runs
 * a console command with the selected prefab's name. A toggle adds a test layer of marker blocks
 * in air cells of a square around the world origin, and the up and down buttons move that layer.
 * Two number inputs replace one texture value with another in every loaded chunk.
 */
using System.Collections.Generic;

public class XUiC_PrefabList : XUiController
{
    /// <summary>
    /// Empty until Init copies the window group's ID into it.
    /// </summary>
    public static string ID = string.Empty;

    private XUiC_PrefabFolderList prefabFolderList;

    private XUiC_PrefabFileList prefabFileList;

    private XUiV_Texture prefabPreviewTexture;

    private XUiC_SimpleButton confirmButton;

    private XUiC_SimpleButton portToMeButton;

    private XUiC_SimpleButton reloadButton;

    private XUiC_ToggleButton testLayerToggleButton;

    private XUiC_SimpleButton layerUp;

    private XUiC_SimpleButton layerDown;

    private XUiC_TextInput replaceSourceInput;

    private XUiC_TextInput replaceDestInput;

    private XUiC_SimpleButton replaceBtn;

    private bool isTestLayerEnabled;

    private int layerTestY;

    /// <summary>
    /// Marker block for the test layer, whose type is one above the terrain filler's; removing the
    /// layer clears only cells of this type.
    /// </summary>
    private BlockValue blockReplace = new BlockValue((uint)(Constants.cTerrainFillerBlockValue.type + 1));

    public override void Init()
    {
        base.Init();
        ID = windowGroup.ID;
        prefabFolderList = GetChildById(A.US.ZZ(282156)) as XUiC_PrefabFolderList;
        prefabFileList = GetChildById(A.US.ZZ(282171)) as XUiC_PrefabFileList;
        confirmButton = GetChildById(A.US.ZZ(282182)) as XUiC_SimpleButton;
        portToMeButton = GetChildById(A.US.ZZ(282197)) as XUiC_SimpleButton;
        reloadButton = GetChildById(A.US.ZZ(273629)) as XUiC_SimpleButton;
        prefabFolderList.SelectionChanged += prefabFolderListSelectionChanged;
        prefabFileList.SelectionChanged += prefabFileListSelectionChanged;
        prefabFileList.OnEntryDoubleClicked += prefabFileList_OnEntryDoubleClicked;
        confirmButton.OnPressed += confirmButtonPressed;
        portToMeButton.OnPressed += portButtonPressed;
        reloadButton.OnPressed += reloadButtonPressed;
        confirmButton.Enabled = false;
        testLayerToggleButton = GetChildById(A.US.ZZ(282220)).GetChildByType<XUiC_ToggleButton>();
        testLayerToggleButton.OnValueChanged += TestLayerToggle_OnValueChanged;
        layerUp = (GetChildById(A.US.ZZ(282253)) as XUiC_SimpleButton);
        layerDown = (GetChildById(A.US.ZZ(282292)) as XUiC_SimpleButton);
        layerUp.OnPressed += layerUpPressed;
        layerDown.OnPressed += layerDownPressed;
        replaceSourceInput = (GetChildById(A.US.ZZ(282335)) as XUiC_TextInput);
        replaceDestInput = (GetChildById(A.US.ZZ(282352)) as XUiC_TextInput);
        replaceSourceInput.OnSubmitHandler += OnReplaceInputSubmitHandler;
        replaceDestInput.OnSubmitHandler += OnReplaceInputSubmitHandler;
        replaceSourceInput.SelectOnTab = replaceDestInput;
        replaceDestInput.SelectOnTab = replaceSourceInput;
        replaceBtn = (GetChildById(A.US.ZZ(282369)) as XUiC_SimpleButton);
        replaceBtn.OnPressed += replaceBtnPressed;
    }

    /// <summary>
    /// Deselecting the folder passes null, which empties the file list.
    /// </summary>
    private void prefabFolderListSelectionChanged(XUiC_ListEntry _previousEntry, XUiC_ListEntry _newEntry)
    {
        string folder = null;
        if (_newEntry != null)
        {
            folder = (_newEntry.GetEntry() as XUiC_PrefabFolderList.PrefabFolderEntry).absolutePath;
        }
        prefabFileList.SetFolder(folder);
    }

    private void prefabFileListSelectionChanged(XUiC_ListEntry _previousEntry, XUiC_ListEntry _newEntry)
    {
        confirmButton.Enabled = (_newEntry != null);
    }

    private void prefabFileList_OnEntryDoubleClicked(XUiC_PrefabFileList.PrefabFileEntry _entry)
    {
        // Acts on the file list's current selection, the same as the confirm button.
        confirmButtonPressed(this, null);
    }

    private void confirmButtonPressed(XUiController _sender, OnPressEventArgs _e)
    {
        if (prefabFileList.SelectedEntry != null)
        {
            XUiC_PrefabFileListEntry fileListEntry = prefabFileList.SelectedEntry as XUiC_PrefabFileListEntry;
            if (fileListEntry.GetEntry() != null)
            {
                // Runs, synchronously, a console command made of a fixed prefix followed by the
                // file name without extension.
                SdtdConsole.Instance.ExecuteSync(A.US.ZZ(282406) + (fileListEntry.GetEntry() as XUiC_PrefabFileList.PrefabFileEntry).name, null);
            }
        }
    }

    private void portButtonPressed(XUiController _sender, OnPressEventArgs _e)
    {
        // Moves the file selection down by one and confirms the new entry; if the setter leaves
        // the index unchanged, no command is run.
        int num = prefabFileList.SelectedEntryIndex;
        prefabFileList.SelectedEntryIndex += 1;
        if (prefabFileList.SelectedEntryIndex != num)
        {
            confirmButtonPressed(null, null);
        }
    }

    private void reloadButtonPressed(XUiController _sender, OnPressEventArgs _e)
    {
    }

    private void TestLayerToggle_OnValueChanged(XUiC_ToggleButton _sender, bool _newValue)
    {
        // The toggle's new value is not read: the flag flips, and Update writes it back to the
        // button every frame so the button follows the flag.
        isTestLayerEnabled = !isTestLayerEnabled;
        // Turned on, the layer sits one below 4 minus the loaded prefab's yOffset. For example,
        // yOffset 1 gives 2, and with no prefab loaded it is 3. Turned off, it goes from where it is.
        if (isTestLayerEnabled)
        {
            layerTestY = ((ConsoleCmdPrefab.LoadedPrefab != null) ? (4 - ConsoleCmdPrefab.LoadedPrefab.yOffset) : 4);
            layerTestY--;
        }
        SetTestLayer(isTestLayerEnabled);
    }

    /// <summary>
    /// Covers x and z from -50 to 50, 101 by 101 = 10,201 cells at height layerTestY. Adding fills
    /// only air cells (type 0) with blockReplace and terrain density. Removing turns every
    /// blockReplace cell in the square back to air, whether or not the layer placed it.
    /// </summary>
    private void SetTestLayer(bool _add)
    {
        World world = GameManager.Instance.World;
        for (int i = -50; i <= 50; i++)
        {
            for (int j = -50; j <= 50; j++)
            {
                Vector3i position = new Vector3i(i, layerTestY, j);
                BlockValue block = world.GetBlock(position);
                if (_add)
                {
                    if (block.type == 0)
                    {
                        world.SetBlock(0, position, blockReplace, false, false);
                        world.SetDensity(0, position, MarchingCubes.DensityTerrain, true);
                    }
                }
                else if (block.type == blockReplace.type)
                {
                    world.SetBlock(0, position, BlockValue.Air, false, false);
                    world.SetDensity(0, position, MarchingCubes.DensityAir, true);
                }
            }
        }
    }

    private void layerUpPressed(XUiController _sender, OnPressEventArgs _e)
    {
        // The layer moves by removing it at the old height, changing the height, then adding it at
        // the new height; there is none to move while it is off.
        if (!isTestLayerEnabled)
        {
            return;
        }
        SetTestLayer(false);
        layerTestY++;
        SetTestLayer(true);
    }

    private void layerDownPressed(XUiController _sender, OnPressEventArgs _e)
    {
        if (!isTestLayerEnabled)
        {
            return;
        }
        SetTestLayer(false);
        layerTestY--;
        SetTestLayer(true);
    }

    private void OnReplaceInputSubmitHandler(XUiController _sender, string _text)
    {
        doReplace();
    }

    private void replaceBtnPressed(XUiController _sender, OnPressEventArgs _e)
    {
        doReplace();
    }

    private void doReplace()
    {
        // Both inputs must parse as integers; otherwise nothing happens.
        if (int.TryParse(replaceSourceInput.Text, out var sourceType) && int.TryParse(replaceDestInput.Text, out var destType))
        {
            HashSet<Chunk> chunkToRegen = new HashSet<Chunk>();
            // Scans a copied list of the loaded chunks.
            List<Chunk> chunkList = GameManager.Instance.World.ChunkCache.GetChunkArrayCopySync();
            for (int i = 0; i < chunkList.Count; i++)
            {
                Chunk chunk = chunkList[i];
                chunk.LoopOverAllNoneEmptyNoneChilds(delegate (int x, int y, int z, BlockValue blockValue)
                {
                    bool flag = false;
                    long textureFull = chunk.GetTextureFull(x, y, z);
                    // textureFull holds six 8-bit slots in bits 0 to 47, and each slot equal to
                    // sourceType is set to destType. Example: with source 5 and dest 9, the value
                    // 0x05000005 (slots 0 and 3) becomes 0x09000009.
                    for (int j = 0; j < 6; j++)
                    {
                        // Each slot is masked to 8 bits, so a source value outside 0 to 255 never
                        // matches, and the destination is masked the same way so that it stays in
                        // its slot.
                        if ((textureFull >> j * 8 & 0xFF) == sourceType)
                        {
                            // j * 8 & 63 parses as (j * 8) & 63, which is at most 40 here, so the
                            // mask never changes the shift.
                            textureFull &= ~(255L << (j * 8 & 63));
                            textureFull |= (long)(destType & 0xFF) << (j * 8 & 63);
                            flag = true;
                        }
                    }
                    if (flag)
                    {
                        chunk.SetTextureFull(x, y, z, textureFull);
                        // The set holds each changed chunk once, however many of its blocks
                        // changed, and those chunks are marked for regeneration only after every
                        // chunk is scanned.
                        chunkToRegen.Add(chunk);
                    }
                }, false);
            }
            foreach (Chunk item in chunkToRegen)
            {
                item.NeedsRegeneration = true;
            }
        }
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        testLayerToggleButton.Value = isTestLayerEnabled;
    }

}
