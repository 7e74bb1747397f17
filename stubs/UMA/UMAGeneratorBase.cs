// Stand-in for UMA's UMAGeneratorBase (character library): the base of the scene's character generators.
using UnityEngine;

namespace UMA
{
    public class UMAGeneratorBase : MonoBehaviour
    {
    }
}
