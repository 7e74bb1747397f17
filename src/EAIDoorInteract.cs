/// <summary>
/// Finds a door or window block along the entity's path and notices when the entity has passed it.
/// CanExecute needs a horizontal collision and an unfinished path on a navigator with door breaking
/// on. It checks path points up to two past the current index that lie within squared distance 2.3,
/// trying the cell above each point and then the point's own cell. If none matches, it falls back
/// to the cell at the entity's head. getDoorAt accepts only blocks tagged Door or Window. Start
/// stores the horizontal vector to the door centre, and once its dot product with the current
/// vector turns negative, Continue fails.
/// </summary>
public abstract class EAIDoorInteract : EAIBase
{
    protected Vector3i doorPos;

    protected BlockDoor targetDoor;

    protected Block targetBlock;

    private bool doorObstructed;

    private float startDx;

    private float startDz;

    public EAIDoorInteract()
    {
    }

    public override bool CanExecute()
    {
        if (!theEntity.isCollidedHorizontally)
        {
            return false;
        }
        Legacy.PathNavigate navigator = theEntity.getNavigator();
        Legacy.PathEntity path = navigator.getPath();
        if (path == null || path.isFinished() || !navigator.IsBreakDoors())
        {
            return false;
        }
        for (int i = 0; i < Utils.FastMin(path.getCurrentPathIndex() + 2, path.getCurrentPathLength()); i++)
        {
            Legacy.PathPoint pathPointFromIndex = path.getPathPointFromIndex(i);
            doorPos = new Vector3i(pathPointFromIndex.xCoord, pathPointFromIndex.yCoord + 1, pathPointFromIndex.zCoord);
            if (theEntity.GetDistanceSq(doorPos.ToVector3()) > 2.3f)
            {
                continue;
            }
            targetBlock = getDoorAt(doorPos);
            if (targetBlock == null)
            {
                doorPos.y--;
                targetBlock = getDoorAt(doorPos);
            }
            targetDoor = (targetBlock as BlockDoor);
            if (targetBlock != null)
            {
                return true;
            }
        }
        doorPos = new Vector3i(Utils.Fastfloor(theEntity.position.x), Utils.Fastfloor(theEntity.position.y + 1f), Utils.Fastfloor(theEntity.position.z));
        targetBlock = getDoorAt(doorPos);
        targetDoor = (targetBlock as BlockDoor);
        return targetBlock != null;
    }

    public override bool Continue()
    {
        return !doorObstructed;
    }

    public override void Start()
    {
        doorObstructed = false;
        startDx = ((float)doorPos.x + 0.5f) - theEntity.position.x;
        startDz = ((float)doorPos.z + 0.5f) - theEntity.position.z;
    }

    public override void Update()
    {
        float dx = ((float)doorPos.x + 0.5f) - theEntity.position.x;
        float dz = ((float)doorPos.z + 0.5f) - theEntity.position.z;
        if (startDx * dx + startDz * dz < 0f)
        {
            doorObstructed = true;
        }
    }

    protected Block getDoorAt(Vector3i _pos)
    {
        int type = theEntity.world.GetBlock(_pos).type;
        if (!Block.list[type].HasTag(BlockTags.Door) && !Block.list[type].HasTag(BlockTags.Window))
        {
            return null;
        }
        return Block.list[type];
    }
}
