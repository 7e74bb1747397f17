/// <summary>A grid of the forge window, bound to the open forge.</summary>
public class NGuiInvGridForge : NGuiInvGrid
{
    public TileEntityForge tileEntity;

    public void SetTileEntityForge(TileEntityForge _te)
    {
        this.tileEntity = _te;
    }
}
