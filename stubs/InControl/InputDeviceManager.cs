// Stand-in for InControl's InputDeviceManager (input library): looks for devices each update.
namespace InControl
{
    public abstract class InputDeviceManager
    {
        public abstract void Update(ulong _updateTick, float _deltaTime);

        public virtual void Destroy()
        {
        }
    }
}
