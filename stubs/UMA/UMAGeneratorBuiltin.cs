// Stand-in for the game's modified UMAGeneratorBuiltin (character library): the generator (building is
// its base's), which keeps the animation controllers and expression sets the game hands out.
using UMA.PoseTools;
using UnityEngine;

namespace UMA
{
    public class UMAGeneratorBuiltin : UMAGeneratorBase
    {
        public bool IsDedicatedServer;

        public RuntimeAnimatorController bearController;

        public RuntimeAnimatorController characterPreviewController;

        public UMAExpressionSet MaleExpressionSet;

        public UMAExpressionSet FemaleExpressionSet;
    }
}
