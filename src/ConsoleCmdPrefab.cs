/// <summary>The world editor's prefab command (its text is hidden): the prefab it loaded last, null before one.</summary>
public class ConsoleCmdPrefab
{
	public static Prefab LoadedPrefab;
}
