/// <summary>A tool the world editor works on blocks with (the one in hand is GameManager's active block tool).</summary>
public interface IBlockTool
{
}
