/// <summary>
/// The player that plays on this machine.
/// </summary>
public class EntityPlayerLocal : EntityPlayer
{
}
