/// <summary>
/// The view of a powered block's camera (a turret's, a sensor's) in its window; the rendering is the
/// engine's. isOpeningMaximizedWindow is set while the view switches to its maximized window, so
/// that closing the small window keeps the block in use.
/// </summary>
public class XUiC_CameraWindow : XUiController
{
	public static bool isOpeningMaximizedWindow;

	public XUiController Owner;

	public TileEntityPowered TileEntity;

	/// <summary>Whether the view outlines edges.</summary>
	public bool UseEdgeDetection = true;
}
