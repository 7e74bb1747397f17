// Stand-in for UnityEngine.ParticleSystem (engine effects): keeps whether it emits; nothing is drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }
}
