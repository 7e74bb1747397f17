/*
 * Starts a Unity profiler session that writes a binary log, then counts 300 end-of-frame waits in
 * a coroutine on the game manager and stops the capture. The network profiling command is looked
 * up once and cached in a field. Its data is reset when capture starts and dumped when capture
 * ends. A call made while the profiler is already enabled does nothing and prints nothing.
 */
using System.Collections;


public class ConsoleCmdProfiling : ConsoleCmdAbstract
{
    private ConsoleCmdProfileNetwork netprof;
    private bool profileMode;

    public override bool IsExecuteOnClient
    {
        get { return true; }
    }

    public override string[] GetCommands()
    {
        return new string[]
        {
            "profile"
        };
    }

    public override void Execute(System.Collections.Generic.List<string> _params, CommandSenderInfo _senderInfo)
    {
        if (this.netprof == null)
            this.netprof = SdtdConsole.Instance.GetCommand("netprofile_others", true) as ConsoleCmdProfileNetwork;

        if (!UnityEngine.Profiler.enabled)
        {
            this.profileMode = true;

            UnityEngine.Profiler.enableBinaryLog = true;
            // The log goes into the application's Logs folder and is named by the start time in
            // yy.MM.dd_HH.mm.ss form, so separate runs get separate files.
            UnityEngine.Profiler.logFile = string.Format("{0}/Logs/{1}_Profile.log", Utils.GetApplicationPath(), System.DateTime.Now.ToString("yy.MM.dd_HH.mm.ss"));
            UnityEngine.Profiler.enabled = true;

            SdtdConsole.Instance.Output("start profiling... save after 300 frame");
            GameManager.Instance.StartCoroutine(this.saveFrame());

            if (this.profileMode && this.netprof != null)
                this.netprof.resetData();
        }
    }

    IEnumerator saveFrame()
    {
        for (int i = 0; i < 300; i++)
        {
            yield return new UnityEngine.WaitForEndOfFrame();
        }

        // Clearing the enabled flag ends the capture, which lets a later call start a new session.
        UnityEngine.Profiler.enabled = false;
        UnityEngine.Profiler.logFile = null;

        if (this.profileMode && this.netprof != null)
            this.netprof.doProfileNetwork();

        Log.Out("profiling data saved.");
    }

    public override string GetDescription()
    {
        return "Enable profiling with saving logfile. Auto save after 300 frame.";
    }

}
