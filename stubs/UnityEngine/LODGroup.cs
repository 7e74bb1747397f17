// Stand-in for UnityEngine.LODGroup (engine rendering): keeps the size its detail levels are measured by.
namespace UnityEngine
{
    public class LODGroup : Component
    {
        public float size { get; set; } = 1f;
    }
}
