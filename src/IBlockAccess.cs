/// <summary>Read access to the blocks of a world.</summary>
public interface IBlockAccess
{
}
