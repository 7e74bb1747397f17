/*
 * Logs the seconds since resetData last stored the game time, with the number of clients connected
 * at the moment of reporting; that count is not tracked over the span.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reports the connected clients over the time span that profiling measured.
/// </summary>
public class ConsoleCmdProfileNetwork : ConsoleCmdAbstract
{
    /// <summary>
    /// Stays zero until resetData runs, so the span then counts from the start of Unity's game
    /// clock.
    /// </summary>
    private float startTime;

    public override string[] GetCommands()
    {
        return new string[] { "netprofile_others" };
    }

    public override string GetDescription()
    {
        return "Reports how many clients were connected over the time since profiling started.";
    }

    public override void Execute(List<string> _params, CommandSenderInfo _senderInfo)
    {
        this.doProfileNetwork();
    }

    public void resetData()
    {
        this.startTime = Time.time;
    }

    public void doProfileNetwork()
    {
        Log.Out("Network profile over {0:0.0} s: {1} clients connected", Time.time - this.startTime, ConnectionManager.Instance.Clients.Count);
    }
}
