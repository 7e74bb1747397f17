// Stand-in for UnityEngine.MeshRenderer (engine rendering): a renderer of its object's mesh.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
