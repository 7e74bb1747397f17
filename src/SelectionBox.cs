/// <summary>A box the world editor draws round a block area: where it lies, how big it is, and whether it is the selected one.</summary>
public class SelectionBox
{
	public Vector3i position;

	public Vector3i size;

	public bool active;
}
