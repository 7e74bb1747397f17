using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Holds the frame rate to TargetFPS by sleeping away what is left of each frame's time; 0 means
/// unlimited.
/// </summary>
public class WaitForTargetFPS : MonoBehaviour
{
    public int TargetFPS;
    private readonly Stopwatch frameTime = Stopwatch.StartNew();

    protected void Update()
    {
        if (this.TargetFPS > 0)
        {
            int left = (int)(1000.0 / this.TargetFPS - this.frameTime.Elapsed.TotalMilliseconds);
            if (left > 0)
            {
                Thread.Sleep(left);
            }
        }
        this.frameTime.Restart();
    }
}
