// Stand-in for UnityEngine.MeshFilter (engine rendering): the mesh its object shows.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
