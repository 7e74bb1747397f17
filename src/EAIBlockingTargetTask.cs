/// <summary>
/// Stays active exactly while bShouldRun is set; EAIApproachAndAttackTarget raises and lowers it.
/// </summary>
public class EAIBlockingTargetTask : EAIBase
{
    public bool bShouldRun;

    public EAIBlockingTargetTask()
    {
        MutexBits = 1;
    }

    public override bool CanExecute()
    {
        return bShouldRun;
    }

    public override bool Continue()
    {
        return bShouldRun;
    }
}
