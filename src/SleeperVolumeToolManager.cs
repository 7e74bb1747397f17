/// <summary>The world editor's sleeper volume tool: whether the volumes are seen through the blocks (x-ray).</summary>
public static class SleeperVolumeToolManager
{
	private static bool xRay;

	public static bool GetXRay()
	{
		return SleeperVolumeToolManager.xRay;
	}

	public static void SetXRay(bool _xRay)
	{
		SleeperVolumeToolManager.xRay = _xRay;
	}
}
