/*
 * Runs a timed opening phase before the loot window is shown. SetTileEntityChest must bind the
 * container before OnOpen, which reads it to compute the open time and play the open sound. OnOpen
 * then starts a countdown shown in the "timer" window. Update counts down each frame and calls
 * OpenContainer when the countdown ends or the container was already touched. If the player is
 * attacked while opening, the group closes itself. OnClose undoes the touched mark if opening was
 * cut short, then closes the loot window.
 */
using UnityEngine;

public class XUiC_LootWindowGroup : XUiController
{
	public XUiC_LootWindowGroup()
	{
	}

	public override void Init()
	{
		base.Init();
		this.openTime = 0f;
		this.windowLoot = base.GetChildByType<XUiC_LootWindow>();
		this.timerComponent = this.xui.GetChildByType<XUiC_Timer>();
		this.headerWindow = base.GetChildByType<XUiC_WindowNonPagingHeader>();
	}

	public void SetTileEntityChest(string _lootContainerName, TileEntityLootContainer _te)
	{
		this.lootContainerName = _lootContainerName;
		this.te = _te;
		this.windowLoot.SetTileEntityChest(_lootContainerName, _te);
		this.puzzleName = Localization.Get("xuiPuzzle", string.Empty);
	}

	public override bool OpenBackpackOnOpen()
	{
		return true;
	}

	protected void OpenContainer()
	{
		base.OnOpen();
		this.windowLoot.ViewComponent.UiTransform.gameObject.SetActive(true);
		this.windowLoot.OpenContainer();
		if (this.headerWindow != null)
		{
			this.headerWindow.SetHeader(this.puzzleName);
		}
		this.windowLoot.ViewComponent.IsVisible = true;
		this.xui.playerUI.windowManager.Close("timer");
		if (this.windowGroup.UseStackPanelAlignment)
		{
			this.xui.RecenterWindowGroup(this.windowGroup);
		}
		this.isOpening = false;
	}

	public override void Update(float _dt)
	{
		base.Update(_dt);
		// An attack during the opening phase aborts it. weHaveClosed is set so that OnClose leaves
		// the container's touched state as it is.
		if (this.xui.playerUI.entityPlayer != null && this.xui.playerUI.entityPlayer.hasBeenAttackedTime > 0 && this.isOpening)
		{
			this.xui.playerUI.windowManager.Close("timer");
			this.isOpening = false;
			this.weHaveClosed = true;
			this.xui.playerUI.windowManager.Close(XUiC_LootWindowGroup.ID);
			return;
		}
		if (this.isOpening)
		{
			// The check runs before the decrement, so the container opens on the frame after the
			// time reaches zero. For example, with 2 seconds and 0.5-second frames, it opens on
			// the fifth frame. A container that was touched before opens at once.
			if (this.te.bWasTouched || this.openTime <= 0f)
			{
				// Scavenging experience is granted only for untouched containers that are neither
				// player storage nor a player backpack.
				if (!this.te.bWasTouched && !this.te.bPlayerStorage && !this.te.bPlayerBackpack)
				{
					EntityPlayer entityPlayer = this.xui.playerUI.entityPlayer;
					Skill skillByName = entityPlayer.Skills.GetSkillByName("Scavenging");
					if (skillByName != null)
					{
						skillByName.AddExperience(10, true, -1, true);
					}
				}
				this.openTime = 0f;
				this.OpenContainer();
				return;
			}
			if (this.timerComponent != null)
			{
				// The percent is the fraction of time still remaining. For example, 1.5 of 2
				// seconds gives 0.75.
				float percent = this.openTime / this.fullOpenTime;
				this.timerComponent.UpdateTimer(this.openTime, percent);
			}
			this.openTime -= _dt;
		}
	}

	public override void OnOpen()
	{
		this.weHaveClosed = false;
		if (this.xui.playerUI.windowManager.IsWindowOpen(XUiC_TradingWindow.ID))
		{
			this.xui.playerUI.windowManager.Close(XUiC_TradingWindow.ID);
		}
		// The loot grid stays inactive during the countdown; OpenContainer reactivates it.
		this.windowLoot.ViewComponent.UiTransform.gameObject.SetActive(false);
		EntityPlayer entityPlayer = this.xui.playerUI.entityPlayer;
		// Crouching stretches the base time by half, so 2 seconds becomes 3. The LootTime skill
		// effect then adjusts it. fullOpenTime keeps the adjusted value as the divisor for the
		// timer percent.
		this.openTime = ((!entityPlayer.IsCrouching) ? this.te.GetOpenTime() : (this.te.GetOpenTime() * 1.5f));
		entityPlayer.Skills.ModifyValue(Skill.Effects.LootTime, ref this.openTime, null);
		this.fullOpenTime = this.openTime;
		if (this.headerWindow != null)
		{
			this.headerWindow.SetHeader("Opening...");
		}
		if (!this.xui.playerUI.windowManager.IsWindowOpen(XUiC_GamepadCalloutWindow.ID))
		{
			this.xui.playerUI.windowManager.Open(XUiC_GamepadCalloutWindow.ID, false, false, true);
		}
		this.xui.playerUI.windowManager.Open("timer", false, false, true);
		this.timerComponent = this.xui.GetChildByType<XUiC_Timer>();
		this.isOpening = true;
		if (LootContainer.lootList[this.te.lootListIndex] != null && LootContainer.lootList[this.te.lootListIndex].soundOpen != null)
		{
			Vector3 vector = this.te.ToWorldPos().ToVector3() + Vector3.one * 0.5f;
			if (this.te.entityId != -1 && GameManager.Instance.World != null)
			{
				Entity entity = GameManager.Instance.World.GetEntity(this.te.entityId);
				if (entity != null)
				{
					vector = entity.GetPosition();
				}
			}
			Audio.Manager.BroadcastPlayByLocalPlayer(vector, LootContainer.lootList[this.te.lootListIndex].soundOpen);
		}
	}

	public override void OnClose()
	{
		base.OnClose();
		Vector3i vector3i = this.te.ToWorldPos();
		if (this.isOpening)
		{
			this.xui.playerUI.windowManager.Close("timer");
		}
		// If the window is closed by other means before the countdown ends, on a container not
		// touched before, bTouched is cleared. This lets a later opening still count as a first
		// touch.
		if (!this.weHaveClosed && this.openTime > 0f && !this.te.bWasTouched)
		{
			this.te.bTouched = false;
			this.te.SetModified();
		}
		this.windowLoot.CloseContainer();
		this.windowLoot.ViewComponent.IsVisible = false;
		this.isOpening = false;
	}

	public static string ID = "looting";

	private XUiC_LootWindow windowLoot;

	private XUiV_Label labelTileEntityName;

	private TileEntityLootContainer te;

	private XUiC_WindowNonPagingHeader headerWindow;

	private string lootContainerName;

	private bool isOpening;

	private float openTime;

	private XUiC_Timer timerComponent;

	private UISprite timerSprite;

	private UILabel timerTimeLabel;

	private UILabel timerText;

	private bool weHaveClosed;

	private string puzzleName;

	private float fullOpenTime;
}
