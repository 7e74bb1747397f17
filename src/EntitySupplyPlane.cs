using UnityEngine;

/// <summary>The air drop's plane: it flies straight at 120 m/s for its ticks, then leaves the world.</summary>
public class EntitySupplyPlane : Entity
{
    private Vector3 direction;

    private int ticksToFly;

    public void SetDirectionToFly(Vector3 _direction, int _ticks)
    {
        this.direction = _direction.normalized;
        this.ticksToFly = _ticks;
    }

    public override void OnUpdateEntity()
    {
        this.SetPosition(this.position + this.direction * (AIAirDrop.kPlaneMetersPerSecond / 20f));
        if (--this.ticksToFly <= 0)
        {
            this.MarkToUnload();
        }
    }
}
