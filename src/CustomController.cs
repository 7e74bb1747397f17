/*
 * Per-axis block collision probes for a controller: each looks one Speed step ahead along the sign
 * of the requested velocity, shifted by colliderOffset, and zeroes that velocity if the world
 * block there is not air.
 */
using System;
using UnityEngine;

public class CustomController : MonoBehaviour
{
    float colliderOffset = 0.5f;
    private Vector3 _velocity;
    private Vector3 _position;
    public float Speed = 0.1f;
    World world;

    // Use this for initialization
    protected void Start()
    {
    }
    
    // Update is called once per frame
    protected void Update()
    {
    }

    private bool CheckCollision_X(Vector3 pos, float x, out float velocity) {
        float inc = Speed * Math.Sign(x);
        // colliderOffset is added whatever the sign; pos.x 2.3, Speed 0.1 and a negative x give
        // 2.3-0.1+0.5 = 2.7, truncated to block 2.
        Vector3 newPos = new Vector3(pos.x + inc + colliderOffset, pos.y, pos.z);
        BlockValue block = world.GetBlock((int)newPos.x, (int)newPos.y,(int)newPos.z);
        if (!block.Equals(BlockValue.Air)){
            velocity = 0.0f;
            return true;
        }
        // With no block in the way, the requested velocity passes through unchanged.
        velocity = x;
        return false;
    }

    private bool CheckCollision_Y(Vector3 pos, float y, out float velocity) {
        float inc = Speed * Math.Sign(y);
        Vector3 newPos = new Vector3(pos.x, pos.y + inc + colliderOffset, pos.z);
        // The logged coordinates run x, z, y, not the x, y, z order passed to GetBlock.
        Log.Out("Testing " + newPos.x.ToCultureInvariantString() + "," + newPos.z.ToCultureInvariantString() + "," + newPos.y.ToCultureInvariantString());
        // Coordinates go to GetBlock as x, y, z here, matching the order in
        // CheckCollision_X.
        BlockValue block = world.GetBlock((int)newPos.x, (int)newPos.y,(int)newPos.z);
        if (!block.Equals(BlockValue.Air)){
            Log.Out("HitY " + block + " at "  + newPos.x.ToCultureInvariantString() + "," + newPos.z.ToCultureInvariantString() + "," + newPos.y.ToCultureInvariantString());
            velocity = 0.0f;
            return true;
        }
        velocity = y;
        return false;
    }
}
