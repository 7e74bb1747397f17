/// <summary>
/// Adds nothing to AIDirectorComponent. AIDirectorChunkEventComponent derives from it.
/// </summary>
public abstract class AIDirectorHordeComponent : AIDirectorComponent
{
}
