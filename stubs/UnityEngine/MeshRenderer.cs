// Stand-in for UnityEngine.MeshRenderer (engine rendering): the renderer of a mesh filter's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
