// Stand-in for UnityEngine.SkinnedMeshRenderer (engine rendering): a renderer of a skinned mesh it keeps.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }
}
