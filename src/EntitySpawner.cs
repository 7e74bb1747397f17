/// <summary>
/// A spawner a chunk holds: the spawner class it spawns from, its position and size, and the
/// trigger that starts it; bCaveSpawn marks one placed in a cave.
/// </summary>
public class EntitySpawner
{
    public string entitySpawnerClassName;
    public Vector3i position;
    public Vector3i size;
    public int triggerDiameter;
    public bool bCaveSpawn;

    public EntitySpawner(string _className, Vector3i _position, Vector3i _size, int _triggerDiameter)
    {
        this.entitySpawnerClassName = _className;
        this.position = _position;
        this.size = _size;
        this.triggerDiameter = _triggerDiameter;
    }
}
