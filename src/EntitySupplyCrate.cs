/// <summary>
/// An air drop's crate: it falls to the ground and keeps the chunks around it loaded through the
/// observer the drop hands it; leaving the world releases the observer.
/// </summary>
public class EntitySupplyCrate : EntityAlive
{
    public ChunkManager.ChunkObserver ChunkObserver;

    private void OnDestroy()
    {
        if (this.ChunkObserver != null && GameManager.Instance != null && GameManager.Instance.World != null)
        {
            GameManager.Instance.RemoveChunkObserver(this.ChunkObserver);
            this.ChunkObserver = null;
        }
        AIAirDrop.RemoveSupplyCrate(this.entityId);
    }
}
