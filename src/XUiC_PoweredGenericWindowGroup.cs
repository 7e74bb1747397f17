/// <summary>
/// The window group of a powered block: setting its tile entity hands it to the group's windows; the
/// block is in use while the group is open and let go when it closes.
/// </summary>
public class XUiC_PoweredGenericWindowGroup : XUiController
{
	protected TileEntityPowered tileEntity;

	public TileEntityPowered TileEntity
	{
		get
		{
			return this.tileEntity;
		}
		set
		{
			this.tileEntity = value;
			this.setupWindowTileEntities();
		}
	}

	/// <summary>Hands the tile entity to the group's windows that show it.</summary>
	protected virtual void setupWindowTileEntities()
	{
	}

	public override void OnOpen()
	{
		base.OnOpen();
		this.tileEntity.SetUserAccessing(true);
	}

	public override void OnClose()
	{
		base.OnClose();
		this.tileEntity.SetUserAccessing(false);
		GameManager.Instance.TEUnlockServer(this.tileEntity.GetClrIdx(), this.tileEntity.ToWorldPos(), this.tileEntity.entityId, false);
		this.tileEntity.SetModified();
	}
}
