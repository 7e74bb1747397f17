// Stand-in for UnityEngine.Renderer (engine rendering): keeps its materials; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material[] materials { get; set; } = new Material[0];

        public Material[] sharedMaterials { get; set; } = new Material[0];

        /// <summary>The first material.</summary>
        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set
            {
                if (materials.Length == 0)
                {
                    materials = new Material[1];
                }
                materials[0] = value;
            }
        }
    }
}
