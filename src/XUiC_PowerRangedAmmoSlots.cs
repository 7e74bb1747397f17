/*
 * Shows a powered ranged trap's ammo slots as an item grid and keeps them in step with the trap's
 * tile entity. Setting TileEntity loads the entity's slot array into the grid. Slot edits and
 * backend updates write back to the entity, recompute its ammo count and mark it modified. A lock
 * button toggles the entity's lock, which sets ToolLock on each required-item slot; while the
 * entity is locked, Update reloads the slots from it every frame. OnOpen and OnClose register and
 * clear this controller in xui.powerAmmoSlots and the static Current, and both expect TileEntity
 * to have been set first.
 */
using System;
using UnityEngine;

public class XUiC_PowerRangedAmmoSlots : XUiC_ItemStackGrid
{
	public TileEntityPoweredRangedTrap TileEntity
	{
		get
		{
			return this.tileEntity;
		}
		set
		{
			this.tileEntity = value;
			// The grid is handed the entity's own ItemSlots array, and value is dereferenced at
			// once, so it must not be null.
			this.SetSlots(this.tileEntity.ItemSlots);
		}
	}

	public override void HandleSlotChangedEvent(int slotNumber, ItemStack stack)
	{
		base.HandleSlotChangedEvent(slotNumber, stack);
		// The base class applies the slot change first, so the ammo count is recomputed from the
		// updated slots before the entity is marked modified.
		this.tileEntity.CalcAmmoCountForTrap();
		this.tileEntity.SetModified();
	}

	public override void Init()
	{
		base.Init();
		// The lock controls sit under the window group's lblRequestToolLock child, not inside this
		// grid. btnLocked is cast without a check, while the label and sprite below are looked up
		// as optional.
		this.lockPanel = base.windowGroup.Controller.GetChildById("lblRequestToolLock").GetChildById("lockPanel");
		this.btnLocked = (XUiV_Button)this.lockPanel.GetChildById("btnLocked").ViewComponent;
		this.btnLocked.Controller.OnPress += new XUiEvent_OnPressEventHandler(this.btnLocked_OnPress);
		XUiController childById = this.lockPanel.GetChildById("lblLockState");
		if (childById != null)
		{
			this.lblLockState = (XUiV_Label)childById.ViewComponent;
		}
		childById = this.lockPanel.GetChildById("spriteBackground");
		if (childById != null)
		{
			this.spriteBackground = (XUiV_Sprite)childById.ViewComponent;
		}
		this.firstTimeViewing = true;
		this.LOCKED_TEXT = Localization.Get("xuiRequestToolsLocked", string.Empty);
		this.UNLOCKED_TEXT = Localization.Get("xuiRequestToolsUnlocked", string.Empty);
	}

	private void btnLocked_OnPress(XUiController _sender, EventArgs _e)
	{
		bool flag = false;
		int num = 0;
		// Locking is refused when every slot is empty. With two empty slots the loop ends with
		// flag false, so a denied sound and tooltip play and IsLocked is left unchanged. One
		// filled slot is enough to allow the toggle.
		while (num < this.TileEntity.ItemSlots.Length)
		{
			ItemStack itemStack = this.TileEntity.ItemSlots[num];
			if (!itemStack.IsEmpty())
			{
				flag = true;
				break;
			}
			num++;
		}
		if (!flag)
		{
			Audio.Manager.PlayInsidePlayerHead("ui_denied", 0);
			GameManager.ShowTooltip(this.xui.playerUI.entityPlayer, Localization.Get("xuiRequestToolsLockError", string.Empty));
			return;
		}
		// The toggle works both ways, so pressing again unlocks. setLockState then updates the
		// label, sprite and slot locks at once.
		this.tileEntity.IsLocked = !this.tileEntity.IsLocked;
		this.tileEntity.SetModified();
		this.setLockState(this.tileEntity.IsLocked);
	}

	private void rebuildRequiredList()
	{
		// Limits every required-item slot to the trap's AmmoItem class. Controllers of any other
		// type are skipped.
		for (int i = 0; i < this.itemControllers.Length; i++)
		{
			XUiC_RequiredItemStack xuiC_RequiredItemStack = this.itemControllers[i] as XUiC_RequiredItemStack;
			if (xuiC_RequiredItemStack != null)
			{
				xuiC_RequiredItemStack.RequiredType = XUiC_RequiredItemStack.RequiredTypes.ItemClass;
				xuiC_RequiredItemStack.RequiredItemClass = this.tileEntity.AmmoItem;
			}
		}
	}

	protected override XUiC_ItemStack.StackLocationTypes StackLocation
	{
		get
		{
			return XUiC_ItemStack.StackLocationTypes.Workstation;
		}
	}

	public XUiC_PowerRangedTrapWindowGroup Owner
	{
		get
		{
			return this.owner;
		}
		set
		{
			this.owner = value;
		}
	}

	public virtual void SetSlots(ItemStack[] stacks)
	{
		this.items = stacks;
		base.SetStacks(stacks);
	}

	public virtual bool HasRequirement(Recipe recipe)
	{
		return true;
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.tileEntity.SetUserAccessing(true);
		if (this.ViewComponent != null && !this.ViewComponent.IsVisible)
		{
			this.ViewComponent.OnOpen();
			this.ViewComponent.IsVisible = true;
		}
		this.IsDirty = true;
		// rebuildRequiredList and setLockState both read tileEntity, so the TileEntity setter must
		// run before OnOpen.
		this.rebuildRequiredList();
		bool isLocked = this.tileEntity.IsLocked;
		this.setLockState(isLocked);
		base.xui.powerAmmoSlots = this;
		XUiC_PowerRangedAmmoSlots.Current = this;
		this.IsDormant = false;
	}

	public override void OnClose()
	{
		base.OnClose();
		GameManager instance = GameManager.Instance;
		if (this.ViewComponent != null && this.ViewComponent.IsVisible)
		{
			this.ViewComponent.OnClose();
			this.ViewComponent.IsVisible = false;
		}
		Vector3i blockPos = this.tileEntity.ToWorldPos();
		// While XUiC_CameraWindow.isOpeningMaximizedWindow is set, the user-access flag and
		// server lock are kept. Otherwise both are released here.
		if (!XUiC_CameraWindow.isOpeningMaximizedWindow)
		{
			this.tileEntity.SetUserAccessing(false);
			instance.TEUnlockServer(this.tileEntity.GetClrIdx(), blockPos, this.tileEntity.entityId, false);
			this.tileEntity.SetModified();
		}
		this.IsDirty = true;
		// With tileEntity null, Update returns early until an entity is set again.
		this.tileEntity = null;
		XUiC_PowerRangedAmmoSlots xuiC_PowerRangedAmmoSlots = null;
		base.xui.powerAmmoSlots = xuiC_PowerRangedAmmoSlots;
		XUiC_PowerRangedAmmoSlots.Current = xuiC_PowerRangedAmmoSlots;
		this.IsDormant = true;
	}

	/// <summary>
	/// Sets the label text, the optional sprite's color and icon, and ToolLock on each
	/// required-item slot; updateLocks does only the last of these.
	/// </summary>
	private void setLockState(bool _val)
	{
		if (_val)
		{
			this.lblLockState.Text = this.LOCKED_TEXT;
			if (this.spriteBackground != null)
			{
				this.spriteBackground.Color = this.lockSpriteActiveColor;
				this.spriteBackground.SpriteName = "ui_game_symbol_locked";
			}
		}
		else
		{
			this.lblLockState.Text = this.UNLOCKED_TEXT;
			if (this.spriteBackground != null)
			{
				this.spriteBackground.Color = this.lockSpriteInactiveColor;
				this.spriteBackground.SpriteName = "ui_game_symbol_unlocked";
			}
		}
		foreach (XUiController xuiController in this.itemControllers)
		{
			XUiC_RequiredItemStack xuiC_RequiredItemStack = xuiController as XUiC_RequiredItemStack;
			if (xuiC_RequiredItemStack != null)
			{
				xuiC_RequiredItemStack.ToolLock = _val;
			}
		}
	}

	internal void updateLocks(bool _val)
	{
		foreach (XUiController xuiController in this.itemControllers)
		{
			XUiC_RequiredItemStack xuiC_RequiredItemStack = xuiController as XUiC_RequiredItemStack;
			if (xuiC_RequiredItemStack != null)
			{
				xuiC_RequiredItemStack.ToolLock = _val;
			}
		}
	}

	protected override void UpdateBackend(ItemStack[] stackList)
	{
		base.UpdateBackend(stackList);
		// The entity takes the grid's stack array as its ItemSlots, then the ammo count is
		// recomputed and every child of the window group is marked dirty.
		this.tileEntity.ItemSlots = stackList;
		this.tileEntity.CalcAmmoCountForTrap();
		this.windowGroup.Controller.SetAllChildrenDirty(false);
	}

	public override void Update(float _dt)
	{
		if (GameManager.Instance == null || GameManager.Instance.World == null)
		{
			return;
		}
		if (this.tileEntity == null)
		{
			return;
		}
		base.Update(_dt);
		// lastIsLockState starts false, so an entity that is already locked is re-applied on the
		// first Update. After that, setLockState runs only when IsLocked differs from the last
		// value seen.
		if (this.lastIsLockState != this.tileEntity.IsLocked)
		{
			this.lastIsLockState = this.tileEntity.IsLocked;
			this.setLockState(this.tileEntity.IsLocked);
		}
		if (this.tileEntity.IsLocked)
		{
			// While locked, the grid is reloaded from the entity on each frame.
			this.SetSlots(this.tileEntity.ItemSlots);
		}
		base.RefreshBindings(false);
	}

	public void Refresh()
	{
		this.SetSlots(this.tileEntity.ItemSlots);
	}

	internal bool TryStackAmmo(ItemClass _ic, ItemStack _is)
	{
		// Only the trap's AmmoItem class is accepted. After TryStackItem the grid is resynced, and
		// the result is true only when _is.count is zero; any leftover count returns false.
		if (_ic != this.tileEntity.AmmoItem)
		{
			return false;
		}
		this.tileEntity.TryStackItem(_is);
		this.SetSlots(this.tileEntity.ItemSlots);
		return _is.count == 0;
	}

	public static XUiC_PowerRangedAmmoSlots Current;
	private XUiController lockPanel;

	private XUiV_Button btnLocked;

	private XUiV_Label lblLockState;

	private XUiV_Sprite spriteBackground;

	private bool lastIsLockState;

	private bool firstTimeViewing;

	private string LOCKED_TEXT;

	private string UNLOCKED_TEXT;

	private UnityEngine.Color32 lockSpriteActiveColor = new UnityEngine.Color32(250, byte.MaxValue, 163, byte.MaxValue);

	private UnityEngine.Color32 lockSpriteInactiveColor = UnityEngine.Color.white;

	private TileEntityPoweredRangedTrap tileEntity;

	private XUiC_PowerRangedTrapWindowGroup owner;
}
