// Stand-in for UnityEngine.SkinnedMeshRenderer (engine rendering): the renderer of a character's mesh.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
