/// <summary>The avatar controller of a model on a dedicated server, which animates nothing.</summary>
public class AvatarControllerDummy : AvatarController
{
}
