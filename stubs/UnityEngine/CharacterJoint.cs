// Stand-in for UnityEngine.CharacterJoint (engine physics): keeps the joint's solver settings.
namespace UnityEngine
{
    public class CharacterJoint : Component
    {
        public bool enablePreprocessing { get; set; } = true;

        public bool enableProjection { get; set; }
    }
}
