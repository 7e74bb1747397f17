/*
 * Runs a powered spotlight window on top of the generic powered window group. It adds a camera
 * child found by id, with edge detection off, and gives that child the base class's tileEntity
 * whenever the base sets up its windows. OnOpen titles the header with the block's localized name
 * and subscribes to the tile entity's Destroyed event, so the window closes when that tile entity
 * goes.
 */
using UnityEngine;

public class XUiC_PoweredSpotlightWindowGroup : XUiC_PoweredGenericWindowGroup
{
    public static string ID = A.US.ZZ(282116);

    private XUiC_WindowNonPagingHeader windowHeader;

    private XUiC_CameraWindow cameraWindow;

    public override void Init()
    {
        base.Init();
        XUiController childByType = GetChildByType<XUiC_WindowNonPagingHeader>();
        if (childByType != null)
        {
            windowHeader = (XUiC_WindowNonPagingHeader)childByType;
        }
        childByType = GetChildById(A.US.ZZ(280966));
        if (childByType != null)
        {
            cameraWindow = (XUiC_CameraWindow)childByType;
            cameraWindow.Owner = this;
            cameraWindow.UseEdgeDetection = false;
        }
    }

    protected override void setupWindowTileEntities()
    {
        base.setupWindowTileEntities();
        if (cameraWindow != null)
        {
            cameraWindow.TileEntity = tileEntity;
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        if (windowHeader != null)
        {
            string text = string.Empty;
            World world = GameManager.Instance.World;
            // The title comes from the block stored at the tile entity's local chunk position,
            // whose type is the index into Block.list.
            BlockValue block = tileEntity.GetChunk().GetBlock(tileEntity.localChunkPos);
            Block block2 = Block.list[block.type];
            text = block2.GetLocalizedBlockName();
            windowHeader.SetHeader(text);
        }
        // Subscribed here and removed in OnClose before the base close runs.
        TileEntity.Destroyed += HandleTileEntityDestroyed;
    }

    public override void OnClose()
    {
        TileEntity.Destroyed -= HandleTileEntityDestroyed;
        base.OnClose();
    }

    /// <summary>
    /// Same rule as the trigger group: the current tile entity's destruction closes this window
    /// (its ID) and one more, while any other sender only loses this handler.
    /// </summary>
    private void HandleTileEntityDestroyed(TileEntity _te)
    {
        if (TileEntity == _te)
        {
            if (GameManager.Instance != null)
            {
                xui.playerUI.windowManager.Close(A.US.ZZ(282116));
                xui.playerUI.windowManager.Close(A.US.ZZ(266551));
            }
        }
        else
        {
            _te.Destroyed -= HandleTileEntityDestroyed;
        }
    }
}
