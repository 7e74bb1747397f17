/// <summary>
/// A player's entity.
/// </summary>
public class EntityPlayer : EntityAlive
{
    public Skills Skills;
}
