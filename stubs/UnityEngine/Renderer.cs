// Stand-in for UnityEngine.Renderer (engine rendering): keeps its shared materials and sorting order;
// reading material or materials gives this renderer its own copies, as the engine does.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_shared = new Material[] { new Material() };

        private bool m_ownCopies;

        public bool enabled { get; set; } = true;

        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get { return this.m_shared.Length > 0 ? this.m_shared[0] : null; }
            set { this.m_shared = new Material[] { value }; this.m_ownCopies = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])this.m_shared.Clone(); }
            set { this.m_shared = (Material[])value.Clone(); this.m_ownCopies = false; }
        }

        public Material material
        {
            get { return this.materials[0]; }
            set { this.m_shared = new Material[] { value }; this.m_ownCopies = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!this.m_ownCopies)
                {
                    for (int i = 0; i < this.m_shared.Length; i++)
                    {
                        this.m_shared[i] = this.m_shared[i] == null ? null : new Material(this.m_shared[i]);
                    }
                    this.m_ownCopies = true;
                }
                return (Material[])this.m_shared.Clone();
            }
            set { this.m_shared = (Material[])value.Clone(); this.m_ownCopies = true; }
        }
    }
}
