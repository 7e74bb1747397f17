/// <summary>A kind of box the world editor draws round what it selects (sleeper volumes, prefabs...), shown or hidden.</summary>
public class SelectionCategory
{
	public string name;

	public bool visible = true;

	public System.Collections.Generic.Dictionary<string, SelectionBox> boxes = new System.Collections.Generic.Dictionary<string, SelectionBox>();
}
