/// <summary>
/// Holds four toggle buttons that choose which targets a powered ranged trap attacks, each mapped
/// to one bit of the tile entity's TargetType: self 1, allies 2, strangers 4, zombies 8. Pressing a
/// button flips its Selected state and then sets or clears its bit. buttonUIStart, run from OnOpen,
/// copies the entity's TargetSelf, TargetAllies, TargetStrangers and TargetZombies values onto the
/// buttons. OnOpen marks the entity as being accessed and OnClose releases that access and the
/// server lock, so TileEntity must be set before either runs.
/// </summary>
public class XUiC_PowerRangedTrapOptions : XUiController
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
		}
	}

	public XUiC_PowerRangedTrapWindowGroup Owner
	{
		get
		{
			return this.owner;
		}
		internal set
		{
			this.owner = value;
		}
	}

	public override void Init()
	{
		base.Init();
		// Any of these children may be absent. A missing button gets no handler here and is
		// skipped by buttonUIStart.
		this.panel = base.GetChildById("rangeOptions");
		this.btnTargetSelf = base.GetChildById("btnTargetSelf");
		this.btnTargetAllies = base.GetChildById("btnTargetAllies");
		this.btnTargetStrangers = base.GetChildById("btnTargetStrangers");
		this.btnTargetZombies = base.GetChildById("btnTargetZombies");
		if (this.btnTargetSelf != null)
		{
			this.btnTargetSelf.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetSelf_OnPress);
		}
		if (this.btnTargetAllies != null)
		{
			this.btnTargetAllies.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetAllies_OnPress);
		}
		if (this.btnTargetStrangers != null)
		{
			this.btnTargetStrangers.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetStrangers_OnPress);
		}
		if (this.btnTargetZombies != null)
		{
			this.btnTargetZombies.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetZombies_OnPress);
		}
		this.firstTimeViewing = true;
	}

	private void btnTargetSelf_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		// The button's own Selected state decides whether the bit is set or cleared; the press
		// arguments are not read.
		XUiV_Button button = this.btnTargetSelf.ViewComponent as XUiV_Button;
		button.Selected = !button.Selected;
		if (button.Selected)
		{
			this.TileEntity.TargetType |= 1;
		}
		else
		{
			// -2 has every bit set except bit 0, so only the self bit is cleared. For example,
			// TargetType 5 (self and strangers) becomes 4.
			this.TileEntity.TargetType &= -2;
		}
	}

	private void btnTargetAllies_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		XUiV_Button button = this.btnTargetAllies.ViewComponent as XUiV_Button;
		button.Selected = !button.Selected;
		if (button.Selected)
		{
			this.TileEntity.TargetType |= 2;
		}
		else
		{
			// -3 clears only the allies bit: TargetType 6 becomes 4.
			this.TileEntity.TargetType &= -3;
		}
	}

	private void btnTargetStrangers_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		XUiV_Button button = this.btnTargetStrangers.ViewComponent as XUiV_Button;
		button.Selected = !button.Selected;
		if (button.Selected)
		{
			this.TileEntity.TargetType |= 4;
		}
		else
		{
			// -5 clears only the strangers bit: TargetType 12 becomes 8.
			this.TileEntity.TargetType &= -5;
		}
	}

	private void btnTargetZombies_OnPress(XUiController _sender, OnPressEventArgs _e)
	{
		XUiV_Button button = this.btnTargetZombies.ViewComponent as XUiV_Button;
		button.Selected = !button.Selected;
		if (button.Selected)
		{
			this.TileEntity.TargetType |= 8;
		}
		else
		{
			// -9 clears only the zombies bit: TargetType 9 becomes 1, leaving self set.
			this.TileEntity.TargetType &= -9;
		}
	}

	public override void Update(float _dt)
	{
		if (GameManager.Instance == null || GameManager.Instance.World == null)
		{
			return;
		}
		// Without an entity there is nothing to show, so the base update is skipped as well.
		if (this.tileEntity == null)
		{
			return;
		}
		base.Update(_dt);
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.tileEntity.SetUserAccessing(true);
		// The buttons are synced before RefreshBindings, so the bindings read the entity's current
		// flags.
		this.buttonUIStart();
		base.RefreshBindings(false);
		this.tileEntity.SetModified();
	}

	public override void OnClose()
	{
		GameManager instance = GameManager.Instance;
		// This always releases access and the server lock before the base close runs, whatever
		// state the camera window is in.
		Vector3i blockPos = this.tileEntity.ToWorldPos();
		this.tileEntity.SetUserAccessing(false);
		instance.TEUnlockServer(this.tileEntity.GetClrIdx(), blockPos, this.tileEntity.entityId, false);
		this.tileEntity.SetModified();
		base.OnClose();
	}

	private void buttonUIStart()
	{
		if (this.panel != null && this.btnTargetSelf != null)
		{
			// Each block detaches its handler, copies the entity's flag onto Selected, then
			// reattaches the handler. A button is updated only when both panel and the button
			// exist.
			this.btnTargetSelf.OnPress -= new XUiEvent_OnPressEventHandler(this.btnTargetSelf_OnPress);
			((XUiV_Button)this.btnTargetSelf.ViewComponent).Selected = this.tileEntity.TargetSelf;
			this.btnTargetSelf.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetSelf_OnPress);
		}
		if (this.panel != null && this.btnTargetAllies != null)
		{
			this.btnTargetAllies.OnPress -= new XUiEvent_OnPressEventHandler(this.btnTargetAllies_OnPress);
			((XUiV_Button)this.btnTargetAllies.ViewComponent).Selected = this.tileEntity.TargetAllies;
			this.btnTargetAllies.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetAllies_OnPress);
		}
		if (this.panel != null && this.btnTargetStrangers != null)
		{
			this.btnTargetStrangers.OnPress -= new XUiEvent_OnPressEventHandler(this.btnTargetStrangers_OnPress);
			((XUiV_Button)this.btnTargetStrangers.ViewComponent).Selected = this.tileEntity.TargetStrangers;
			this.btnTargetStrangers.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetStrangers_OnPress);
		}
		if (this.panel != null && this.btnTargetZombies != null)
		{
			this.btnTargetZombies.OnPress -= new XUiEvent_OnPressEventHandler(this.btnTargetZombies_OnPress);
			((XUiV_Button)this.btnTargetZombies.ViewComponent).Selected = this.tileEntity.TargetZombies;
			this.btnTargetZombies.OnPress += new XUiEvent_OnPressEventHandler(this.btnTargetZombies_OnPress);
		}
	}

	public Vector3i GetBlockPos()
	{
		if (this.TileEntity != null)
		{
			return this.TileEntity.ToWorldPos();
		}
		// When no tile entity is set, this returns Vector3i.zero.
		return Vector3i.zero;
	}

	private XUiController panel;

	private XUiController btnTargetSelf;

	private XUiController btnTargetAllies;

	private XUiController btnTargetStrangers;

	private XUiController btnTargetZombies;

	private TileEntityPoweredRangedTrap tileEntity;

	private bool firstTimeViewing;

	private float lastTick;

	private XUiC_PowerRangedTrapWindowGroup owner;
}
