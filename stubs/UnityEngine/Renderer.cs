// Stand-in for UnityEngine.Renderer (engine rendering): keeps its materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] materials { get; set; } = new Material[0];

        public Material[] sharedMaterials { get; set; } = new Material[0];
    }
}
