/// <summary>The options of a powered trigger's window: the trigger is in use while they are open, and let go when they close.</summary>
public class XUiC_PowerTriggerOptions : XUiController
{
	public XUiC_PowerTriggerWindowGroup Owner;

	public TileEntityPoweredTrigger TileEntity;

	public override void OnOpen()
	{
		base.OnOpen();
		this.TileEntity.SetUserAccessing(true);
	}

	public override void OnClose()
	{
		this.TileEntity.SetUserAccessing(false);
		GameManager.Instance.TEUnlockServer(this.TileEntity.GetClrIdx(), this.TileEntity.ToWorldPos(), this.TileEntity.entityId, false);
		this.TileEntity.SetModified();
		base.OnClose();
	}
}
