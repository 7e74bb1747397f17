/*
 * Breaks a closed door or window that the entity runs into on its path. EAIDoorInteract finds the
 * block, and SetEntity turns on door breaking in the navigator. Update then swings at random for a
 * limited time. Continue rereads the block on every call and stops once the block is gone or no
 * longer tagged door or window, a door is open, the entity is 2 or more units away, or the
 * 240-Update budget is spent.
 */
using UnityEngine;

public class EAIBreakDoor : EAIDoorInteract
{
    private int doorBreakingTime;

    public EAIBreakDoor()
    {
    }

    public override void SetEntity(EntityAlive _theEntity)
    {
        base.SetEntity(_theEntity);
        // The base CanExecute needs this flag on the navigator, so without it the task never
        // starts.
        theEntity.getNavigator().setBreakDoors(true);
    }

    public override bool CanExecute()
    {
        if (theEntity.bodyDamage.CurrentStun != EnumEntityStunType.None)
        {
            return false;
        }
        if (theEntity.jumpTicks > 0)
        {
            return false;
        }
        if (!base.CanExecute())
        {
            return false;
        }
        // targetDoor is null when the found block is not a BlockDoor, and such a block is never
        // treated as open.
        if (targetDoor != null && targetDoor.IsOpen(theEntity.world, doorPos.x, doorPos.y, doorPos.z))
        {
            return false;
        }
        return true;
    }

    public override void Start()
    {
        base.Start();
        // Continue holds while this is at least zero, so the task lasts at most 241 Updates.
        doorBreakingTime = 240;
    }

    public override bool Continue()
    {
        if (theEntity.bodyDamage.CurrentStun != EnumEntityStunType.None)
        {
            return false;
        }
        float distanceSq = theEntity.GetDistanceSq(doorPos.ToVector3());
        targetBlock = getDoorAt(doorPos);
        if (targetBlock == null)
        {
            return false;
        }
        targetDoor = targetBlock as BlockDoor;
        return doorBreakingTime >= 0 && (targetDoor == null || !targetDoor.IsOpen(theEntity.world, doorPos.x, doorPos.y, doorPos.z)) && distanceSq < 4.0;
    }

    public override void Update()
    {
        base.Update();
        // About one Update in 20 swings.
        if (theEntity.GetRandom().Next(20) == 0)
        {
            // A door at or below the entity lowers a zombie's eye height; Reset restores it.
            if (doorPos.y <= theEntity.GetPosition().y)
            {
                EntityZombie entityZombie = theEntity as EntityZombie;
                if (entityZombie != null)
                {
                    entityZombie.eyeHeightHackMod = 0.5f;
                }
            }
            theEntity.SetLookPosition(Vector3.zero);
            if (theEntity.inventory.holdingItem.Actions[0] != null)
            {
                theEntity.inventory.holdingItem.Actions[0].ExecuteAction(theEntity.inventory.holdingItemData.actionData[0], false);
            }
            theEntity.IsBreakingBlocks = true;
            theEntity.IsBreakingDoors = true;
        }
        doorBreakingTime--;
    }

    public override void Reset()
    {
        base.Reset();
        EntityZombie entityZombie = theEntity as EntityZombie;
        if (entityZombie != null)
        {
            entityZombie.eyeHeightHackMod = 1f;
        }
        theEntity.IsBreakingBlocks = false;
        theEntity.IsBreakingDoors = false;
    }
}
