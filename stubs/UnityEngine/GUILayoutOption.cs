// Stand-in for UnityEngine.GUILayoutOption (engine immediate-mode GUI): a size given to a laid-out control.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        public readonly float width;

        internal GUILayoutOption(float _width)
        {
            this.width = _width;
        }
    }
}
