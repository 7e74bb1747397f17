// Stand-in for NGUI's RealTime (UI library): time that does not follow the time scale.
using UnityEngine;

public static class RealTime
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}
