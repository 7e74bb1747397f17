// Stand-in for the game's modified UMAGeneratorBuiltin (character library): the generator, which keeps
// the animation controller the character window's preview uses.
using UnityEngine;

namespace UMA
{
    public class UMAGeneratorBuiltin : UMAGeneratorBase
    {
        public RuntimeAnimatorController characterPreviewController;
    }
}
