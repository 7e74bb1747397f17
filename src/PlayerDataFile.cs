/// <summary>A local player's saved data: whether it was loaded, the player's id and the entity's creation data.</summary>
public class PlayerDataFile
{
    public bool bLoaded;

    public int id = -1;

    public EntityCreationData ecd = new EntityCreationData();

    /// <summary>The saved data goes onto the player: where it was and which way it looked.</summary>
    public void ToPlayer(EntityPlayerLocal _player)
    {
        _player.SetPosition(this.ecd.pos);
        _player.rotation = this.ecd.rot;
    }
}
