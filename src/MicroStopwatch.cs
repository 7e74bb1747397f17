using System.Diagnostics;

/// <summary>
/// A stopwatch that can be started on creation and restarted from zero in one call.
/// </summary>
public class MicroStopwatch : Stopwatch
{
    public MicroStopwatch()
    {
    }

    public MicroStopwatch(bool _bStart)
    {
        if (_bStart)
        {
            Start();
        }
    }

    public void ResetAndRestart()
    {
        Restart();
    }
}
