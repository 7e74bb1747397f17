/// <summary>What the server keeps of a player beyond a session: the player's platform id.</summary>
public class PersistentPlayerData
{
    public string PlayerId;
}
