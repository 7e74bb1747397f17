/*
 * Runs a loot timer before a container's contents are shown. OnOpen takes the entity's open time,
 * multiplies it by 1.5 when crouching, and applies the LootTimer game stat (0 skips the wait, 2
 * halves it). Update counts down each frame, updates the bar, name and seconds label, and opens
 * the container when the time runs out or the entity was already touched; being attacked cancels
 * the timer and closes the window. OnClose unbinds the grid, closes the screens and unlocks the
 * entity on the server. SetTileEntityChest must be called before opening.
 */
using System;
using UnityEngine;

public class GUIWindowChest : GUIWindow
{
    public static string ID = typeof(GUIWindowChest).Name;
    private TileEntityLootContainer tileEntity;
    private string lootContainerName;
    private bool bTimerRunning;
    private float openTimeLeft = 0.0f;
    private float openTimeTotal;
    private Transform timerWindow;
    private UISprite progressBar;
    private UILabel nameLabel;
    private UILabel timeLabel;
    private bool bInterrupted;
    private GameManager gameManager;

    public GUIWindowChest(GameManager _gm) : base(ID, 0, 0, false)
    {
        gameManager = _gm;
    }

    public override void OnGUI(bool _inputActive)
    {
    }

    public override void Update()
    {
        // Until SetTileEntityChest has been called, Update does nothing.
        if (tileEntity == null)
        {
            return;
        }

        if (playerUI.entityPlayer != null)
        {
            // Being attacked only cancels while the timer is running. bInterrupted stops OnClose
            // from resetting bTouched.
            if (playerUI.entityPlayer.hasBeenAttackedTime > 0 && bTimerRunning)
            {
                nguiWindowManager.Close(EnumNGUIWindow.Timer);

                bTimerRunning = false;
                bInterrupted = true;
                windowManager.Close(ID);
                return;
            }
        }

        if (bTimerRunning)
        {
            // With LootTimer 0, openTimeLeft starts at 0, so the container opens on the first
            // frame and the division below by a total of 0 is never reached. Setting openTimeLeft
            // to 0 also keeps OnClose from treating the close as early.
            if (tileEntity.bWasTouched || openTimeLeft <= 0.0f)
            {
                openTimeLeft = 0.0f;
                OpenContainer();
                return;
            }

            if (timerWindow)
            {
                // The child lookups are cached and only repeated while a reference is missing.
                if (!progressBar)
                {
                    progressBar = timerWindow.FindChild("ProgressBarFgLoot").GetComponent<UISprite>();
                }
                if (!nameLabel)
                {
                    nameLabel = timerWindow.FindChild("Name").GetComponent<UILabel>();
                }
                if (!timeLabel)
                {
                    timeLabel = timerWindow.FindChild("NumberTime").GetComponent<UILabel>();
                }

                // The divisor is the time OnOpen started with (1.5 times when crouching, halved
                // with LootTimer 2), so the bar starts full: 4 s crouching gives 6 s over 6 s.
                progressBar.fillAmount = openTimeLeft / openTimeTotal;
                nameLabel.text = lootContainerName;
                // Shown rounded to two decimals, formatted with the invariant culture.
                timeLabel.text = Math.Round((decimal)openTimeLeft, 2).ToCultureInvariantString();
            }

            // The countdown is applied after drawing, so the frame that reaches zero opens the
            // container on the next Update.
            openTimeLeft -= Time.deltaTime;
        }
    }

    public TileEntityLootContainer GetTileEntityChest()
    {
        return tileEntity;
    }

    public void SetTileEntityChest(string _lootContainerName, TileEntityLootContainer _te)
    {
        tileEntity = _te;
        lootContainerName = _lootContainerName;
    }

    /// <summary>
    /// Binds the loot grid to this container and its name, opens the bag, and stops the timer.
    /// </summary>
    protected void OpenContainer()
    {
        nguiWindowManager.Open(EnumNGUIWindow.LootContainer);

        if (nguiWindowManager.NGuiInvGridLootContainer != null)
        {
            if (nguiWindowManager.NGuiInvGridLootContainer.GetComponent<NGuiInvGridLootContainer>() != null)
            {
                nguiWindowManager.NGuiInvGridLootContainer.GetComponent<NGuiInvGridLootContainer>().SetTileEntityLootContainer(lootContainerName, tileEntity);
            }
        }

        windowManager.OpenBag(false);
        nguiWindowManager.Close(EnumNGUIWindow.Timer);
        bTimerRunning = false;
    }

    public override void OnOpen()
    {
        bInterrupted = false;

        if (LootContainer.lootList[tileEntity.lootListIndex].soundOpen != null)
        {
            Audio.Manager.BroadcastPlayByLocalPlayer(tileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f, LootContainer.lootList[tileEntity.lootListIndex].soundOpen);
        }

        // For example, an open time of 2 s becomes 3 s when crouching, and 1.5 s once LootTimer 2
        // halves it.
        openTimeLeft = !playerUI.entityPlayer.IsCrouching ? tileEntity.GetOpenTime() : (tileEntity.GetOpenTime() * 1.5f);

        if (GameStats.GetInt(EnumGameStats.LootTimer) == 0)
        {
            openTimeLeft = 0.0f;
        }
        else if (GameStats.GetInt(EnumGameStats.LootTimer) == 2)
        {
            openTimeLeft /= 2.0f;
        }

        // The total is recorded after all adjustments, which is the value the bar divides by.
        openTimeTotal = openTimeLeft;
        timerWindow = nguiWindowManager.Open(EnumNGUIWindow.Timer);
        bTimerRunning = true;
    }

    public override void OnClose()
    {
        base.OnClose();

        if (LootContainer.lootList[tileEntity.lootListIndex].soundClose != null)
        {
            Audio.Manager.BroadcastPlayByLocalPlayer(tileEntity.ToWorldPos().ToVector3() + Vector3.one * 0.5f, LootContainer.lootList[tileEntity.lootListIndex].soundClose);
        }

        nguiWindowManager.Close(EnumNGUIWindow.LootContainer);
        if (nguiWindowManager.NGuiInvGridLootContainer != null)
        {
            if (nguiWindowManager.NGuiInvGridLootContainer.GetComponent<NGuiInvGridLootContainer>() != null)
            {
                nguiWindowManager.NGuiInvGridLootContainer.GetComponent<NGuiInvGridLootContainer>().SetTileEntityLootContainer(null, null);
            }
        }

        var vec = tileEntity.ToWorldPos();
        windowManager.Close(EnumNGUIWindow.Bag.ToString());
        // The Timer screen is still open only if the container never opened.
        if (bTimerRunning)
        {
            nguiWindowManager.Close(EnumNGUIWindow.Timer);
        }

        // bTouched is reset only when the window closed before the timer finished, without an
        // attack, and the entity was not already touched.
        if (openTimeLeft > 0.0f && !bInterrupted && !tileEntity.bWasTouched)
        {
            tileEntity.bTouched = false;
        }

        tileEntity.SetModified();
        gameManager.TEUnlockServer(tileEntity.GetClrIdx(), vec, tileEntity.entityId);
        bTimerRunning = false;
    }

    /// <summary>
    /// Refreshes the stack shown by each drag-and-drop item under grid_items. Children without an
    /// Item transform are skipped, and nothing happens while the loot screen is not found.
    /// </summary>
    public void UpdateItemContainers()
    {
        var itemContainersTransform = nguiWindowManager.GetWindow(EnumNGUIWindow.LootContainer);
        if (itemContainersTransform != null)
        {
            var itemsTransform = itemContainersTransform.Find("ItemContainer").Find("Items").Find("grid_items");
            for (int i = 0; i < itemsTransform.childCount; i++)
            {
                var itemTransform = itemsTransform.GetChild(i).Find("Item");
                if (itemTransform != null)
                {
                    var itemDragAndDropItem = itemTransform.GetComponent<NGuiDragAndDropItem>();
                    itemDragAndDropItem.updateItemStack();
                }
            }
        }
    }
}
