/// <summary>A grid of the campfire window (fuel, input, cook or output), bound to the open campfire; the cook grid knows the input grid.</summary>
public class NGuiInvGridCampfire : NGuiInvGrid
{
    public TileEntityCampfire tileEntity;

    public NGuiInvGridCampfire inputGrid;

    public void SetTileEntityCampfire(TileEntityCampfire _te)
    {
        this.tileEntity = _te;
    }

    public void SetInputGrid(NGuiInvGridCampfire _inputGrid)
    {
        this.inputGrid = _inputGrid;
    }
}
