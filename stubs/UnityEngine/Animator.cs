// Stand-in for UnityEngine.Animator (engine animation): keeps its controller and counts its rebinds.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public int RebindCount { get; private set; }

        public void Rebind()
        {
            this.RebindCount++;
        }
    }
}
