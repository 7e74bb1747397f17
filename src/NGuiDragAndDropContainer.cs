using System;
using Audio;
using UnityEngine;

public class NGuiDragAndDropContainer : MonoBehaviour
{
	public NGuiInvGrid grid;
	public int Index;

	private Transform backGround;
	private Transform background;
    private LocalPlayerUI playerUI;
    private NGuiDragAndDropItemRoot dadItemRoot;

	protected void Awake()
	{
		// Either child spelling is hidden at start; only "Background" is shown again on hover and
		// hidden on disable.
		backGround = base.transform.Find("BackGround");
		if (backGround)
		{
			backGround.gameObject.SetActive(false);
		}
		background = base.transform.Find("Background");
		if (background)
		{
			background.gameObject.SetActive(false);
		}
	}

    private void Start()
    {
        playerUI = GetComponentInParent<LocalPlayerUI>();
        dadItemRoot = playerUI.nguiDragAndDropItemRoot;
    }

	protected void OnDisable()
	{
		if (background)
		{
			background.gameObject.SetActive(false);
		}
	}

	protected void OnClick()
	{

        if (dadItemRoot.item == null)
        {
            return;
        }

        if (!grid.IsDropEnabled())
        {
            return;
        }

        //first we decide between left and right mouse click. if right-clicked, we set the count to 1 (half the stack with shift)
        int count = 0;
        // In NGUI -1 is the left button and -2 the right; any other touch places nothing. Right
        // click moves one item, or with Left Shift half the stack rounded down and at least 1: 7
        // held gives 3, 1 held gives 1.
        if (playerUI.uiCamera.currentTouchID == -1)
        {
            count = dadItemRoot.item.GetItemStack().count;
        }
        else if (playerUI.uiCamera.currentTouchID == -2)
        {
            count = Mathf.Max(1, Input.GetKey(KeyCode.LeftShift) ? dadItemRoot.item.GetItemStack().count / 2 : 1);
        }
        else
        {
            return;
        }

		ItemStack itemstack = ItemStack.Empty.Clone();
		bool stackable = false;
		NGuiDragAndDropItem ditem = GetDragAndDropItem(base.transform);

        ItemClass itemClass = ItemClass.GetForId(this.dadItemRoot.item.GetItemStack().itemValue.type);
        int stacknumber = itemClass.Stacknumber.Value;
        // Clamps the move to the item's stack limit, e.g. 150 held with a limit of 100 places 100.
        count = count <= stacknumber ? count : stacknumber;

		if (ditem != null)
		{
            // When the held stack exceeds one stack, a slot holding another type or a full stack
            // of the same type refuses it.
            if (this.dadItemRoot.item.GetItemStack().count > stacknumber) // if the item in the cursor is already a stack only allow to go on if the ditem in the box is of the same type and not full
            {
                if ((ditem.GetItemStack().itemValue.type == this.dadItemRoot.item.GetItemStack().itemValue.type && ditem.GetItemStack().count == stacknumber) || ditem.GetItemStack().itemValue.type != this.dadItemRoot.item.GetItemStack().itemValue.type)
                {
                    return;
                }
            }         
			// count is passed by ref, so DecItemStack below uses whatever value this call leaves
			// in it.
			if (ditem.AddToItemStack(this.dadItemRoot.item.GetItemStack().itemValue, ref count))
			{
				stackable = true;
				itemstack = ditem.GetItemStack();
			}
		}
		else
		{
            // The new stack holds count, the clamped amount worked out above (1 on a plain right click), not the whole held stack.
			itemstack = new ItemStack(this.dadItemRoot.item.GetItemStack().itemValue.Clone(), count);
			// An empty slot gets a new stack of the clamped count built from a clone of the held
			// item value.
			ditem = NGuiInvGrid.SetItemInSlot(this.grid, base.gameObject, itemstack);
			NGuiInvGrid.EnableSlotColliders(this.dadItemRoot, true);
			stackable = true;
		}
		if (stackable)
		{
            // Takes count from the held stack: the clamped amount worked out above (1 on a plain right click), as AddToItemStack left it.
            this.dadItemRoot.item.DecItemStack(count);
			this.grid.OnItemAdded(this.Index, itemstack);
		}
		else
		{
			// A failed merge swaps the slot and held stacks only on grids that allow exchange;
			// otherwise the click does nothing, sound included.
			if (!this.grid.IsExchangeable)
			{
				return;
			}
			ItemStack itemstack2 = ditem.GetItemStack();
			// Removal is reported before addition so the grid ends with the held stack at Index.
			this.grid.OnItemRemoved(this.Index);
			this.grid.OnItemAdded(this.Index, this.dadItemRoot.item.GetItemStack());
			ditem.SetItemStack(this.dadItemRoot.item.GetItemStack());
			this.dadItemRoot.item.SetItemStack(itemstack2);
		}
		// The grid's PlaceSound takes priority; otherwise the slot item's own button sound plays
		// if it has one.
		if (this.grid.PlaceSound != null)
		{
			NGUITools.PlaySound(this.grid.PlaceSound);
		}
		else
		{
			UIButtonSound component = null;
			if (ditem != null)
			{
				component = ditem.GetComponent<UIButtonSound>();
				if (component != null)
				{
					NGUITools.PlaySound(component.audioClip, component.volume, component.pitch);
				}
			}
		}
	}

	/// <summary>
	/// Tries the bag, then the inventory, and drops the stack at the player's position only if both
	/// refuse it; each attempt gets its own clone.
	/// </summary>
	private void PlaceOrDropItem(ItemStack _stack)
	{
		if (this.playerUI.entityPlayer != null)
		{
			EntityPlayerLocal entityPlayerLocal = this.playerUI.entityPlayer;
			if (!entityPlayerLocal.bag.AddItem(_stack.Clone()) && !entityPlayerLocal.inventory.AddItem(_stack.Clone()))
			{
				GameManager.Instance.ItemDropServer(_stack.Clone(), entityPlayerLocal.GetPosition(), new Vector3(0.5f, 0f, 0.5f), entityPlayerLocal.entityId, 60f, false);
				Manager.PlayInsidePlayerHead("itemdropped", 0u);
			}
		}
	}

	/// <summary>
	/// Returns the first direct child with an NGuiDragAndDropItem, or null for an empty slot;
	/// deeper descendants are not searched.
	/// </summary>
	public static NGuiDragAndDropItem GetDragAndDropItem(Transform _slot)
	{
		for (int i = 0; i < _slot.childCount; i++)
		{
			Transform child = _slot.GetChild(i);
			if (child.GetComponent<NGuiDragAndDropItem>() != null)
			{
				return child.GetComponent<NGuiDragAndDropItem>();
			}
		}
		return null;
	}

	protected void OnHover(bool isOver)
	{
		if (background)
		{
			background.gameObject.SetActive(isOver);
		}
	}

	public void EnableBackground(bool _bEnable)
	{
	}

}
