/// <summary>The input library's component on the input manager's object; the devices reach the game through it, native devices included where the platform has them.</summary>
public class CustomInControlManager : InControl.InControlManager
{
    public CustomInControlManager()
    {
        this.enableNativeInput = true;
    }
}
