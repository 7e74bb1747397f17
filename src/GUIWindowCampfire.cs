/*
 * Two pieces of UI live here: a progress bar drawn with Unity's immediate-mode GUI as a row of
 * equal texture cells, and a window that ties a campfire tile entity to the NGUI campfire screen
 * while it is open. OnOpen plays a sound at the block's centre, marks the entity as being used,
 * binds the campfire grids to it, opens the normal or editor screen depending on edit mode, and
 * opens the bag. OnClose reverses these steps, unbinding the grids with null and unlocking the
 * entity on the server. SetTileEntityCampfire must be called before opening, because both handlers
 * dereference the stored entity.
 */
using UnityEngine;

public class GUICompProgressBarDiscret : GUIComp
{
    public const int WidthXAdd = 30;
    public const int WidthEntry = 38;
    public const int HeightToolbar = 60;

    private const int ItemSpacing = 1;
    private const int Border = 4;
    private const int Padding = 4;

    private Texture2D textureFullItem;
    private Texture2D textureEmptyItem;
    private int numItems = 0;
    private int percent = 100;
    private int itemsFull = 0;
    private bool bFillBack;

    public GUICompProgressBarDiscret(int _numItems, int _x, int _y, bool _bFillBack, Texture2D _textureFullItem, Texture2D _textureEmptyItem)
    {
        numItems = _numItems;
        percent = 100;
        bFillBack = _bFillBack;
        textureFullItem = _textureFullItem;
        textureEmptyItem = _textureEmptyItem;
        // Each cell takes its texture width plus 1 pixel of spacing, and the 8 adds 4 pixels on
        // each side. For example, 10 cells of 16×16 give a width of 8 + 10 × 17 = 178 and a height
        // of 8 + 16 = 24.
        rect = new Rect(_x, _y, 8 + _numItems * (_textureFullItem.width + 1), 8 + _textureFullItem.height);
    }

    public void SetPercent(int _percent)
    {
        percent = _percent;
        // The product is truncated toward zero, so 10 cells at 55% gives 5.5, which becomes 5 full
        // cells.
        itemsFull = (int)(numItems * percent / 100.0f);
    }

    /// <summary>
    /// Sets the count directly and leaves percent unchanged. No clamping is done, so a count above
    /// numItems fills every cell and a negative count fills none.
    /// </summary>
    public void SetItemsFull(int _itemsFull)
    {
        itemsFull = _itemsFull;
    }

    public override void OnGUI()
    {
        if (bFillBack)
        {
            GUI.Box(rect, string.Empty);
        }

        var rectX = (int)rect.x + Padding;
        var rectY = (int)rect.y + Padding;

        for (var i = 0; i < numItems; i++)
        {
            // Textures are only drawn on Repaint events, but rectX still advances on every event,
            // so layout stays the same.
            if (Event.current.type.Equals(EventType.Repaint))
            {
                if (i < itemsFull)
                {
                    GUI.DrawTexture(new Rect(rectX, rectY, textureFullItem.width, textureFullItem.height), textureFullItem);
                }
                else if (textureEmptyItem != null)
                {
                    GUI.DrawTexture(new Rect(rectX, rectY, textureEmptyItem.width, textureEmptyItem.height), textureEmptyItem);
                }
            }

            // The step always uses the full texture's width, so empty cells sit on the same grid
            // even if their texture has a different size.
            rectX += textureFullItem.width + ItemSpacing;
        }
    }
}

public class GUIWindowCampfire : GUIWindow
{
    public static string ID = typeof(GUIWindowCampfire).Name;

    private TileEntityCampfire tileEntity;
    private string title;

    private Transform windowTransform;
    private GameManager gameManager;

    public GUIWindowCampfire(GameManager _gm) : base(ID, 0, 0, false)
    {
        gameManager = _gm;
    }

    public void SetTileEntityCampfire(TileEntityCampfire _te)
    {
        tileEntity = _te;
    }

    public override void OnOpen()
    {
        // Adding 0.5 on each axis moves the sound from the block's corner to its centre.
        Audio.Manager.BroadcastPlayByLocalPlayer(tileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f, "Sounds/UI/level_up_open");

        tileEntity.SetUserAccessing(true);

        setTEToGrids(tileEntity);

        if (!gameManager.IsEditMode())
        {
            nguiWindowManager.Open(EnumNGUIWindow.Campfire);
        }
        else
        {
            nguiWindowManager.Open(EnumNGUIWindow.CampfireEditor);
        }

        windowManager.OpenBag(false);
    }

    /// <summary>
    /// Looks up only the Campfire screen, never the editor one, and returns if that screen is not
    /// found. Each named grid is skipped silently when its child or its NGuiInvGridCampfire
    /// component is missing. Passing null unbinds them.
    /// </summary>
    protected void setTEToGrids(TileEntityCampfire _te)
    {
        Transform campfireWindow = nguiWindowManager.GetWindow(EnumNGUIWindow.Campfire);
        if (campfireWindow == null)
        {
            return;
        }

        Transform fuelStorageTransform = campfireWindow.Find("FuelStorage");
        if (fuelStorageTransform != null)
        {
            if (fuelStorageTransform.GetComponent<NGuiInvGridCampfire>() != null)
            {
                fuelStorageTransform.GetComponent<NGuiInvGridCampfire>().SetTileEntityCampfire(_te);
            }
        }

        Transform inputStorageTransform = campfireWindow.Find("InputStorage");
        if (inputStorageTransform != null)
        {
            if (inputStorageTransform.GetComponent<NGuiInvGridCampfire>() != null)
            {
                inputStorageTransform.GetComponent<NGuiInvGridCampfire>().SetTileEntityCampfire(_te);
            }
        }

        Transform cookStorageTransform = campfireWindow.Find("CookStorage");
        if (cookStorageTransform != null)
        {
            if (cookStorageTransform.GetComponent<NGuiInvGridCampfire>() != null)
            {
                cookStorageTransform.GetComponent<NGuiInvGridCampfire>().SetTileEntityCampfire(_te);
                // The cook grid also receives the input grid's component, so it can work with that
                // grid.
                cookStorageTransform.GetComponent<NGuiInvGridCampfire>().SetInputGrid(inputStorageTransform.GetComponent<NGuiInvGridCampfire>());
            }
        }

        Transform outputStorageTransform = campfireWindow.Find("OutputStorage");
        if (outputStorageTransform != null)
        {
            if (outputStorageTransform.GetComponent<NGuiInvGridCampfire>() != null)
            {
                outputStorageTransform.GetComponent<NGuiInvGridCampfire>().SetTileEntityCampfire(_te);
            }
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        Audio.Manager.BroadcastPlayByLocalPlayer(tileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f, "Sounds/UI/level_up_close");

        tileEntity.SetUserAccessing(false);

        // Unbinding the grids here means they no longer point at this entity after the window
        // closes.
        setTEToGrids(null);

        if (!gameManager.IsEditMode())
        {
            nguiWindowManager.Close(EnumNGUIWindow.Campfire);
        }
        else
        {
            nguiWindowManager.Close(EnumNGUIWindow.CampfireEditor);
        }

        // Asks the game manager to unlock the entity on the server, passing its index, world
        // position and entity id.
        gameManager.TEUnlockServer(tileEntity.GetClrIdx(), tileEntity.ToWorldPos(), tileEntity.entityId);

        windowManager.CloseBag();
    }
}
