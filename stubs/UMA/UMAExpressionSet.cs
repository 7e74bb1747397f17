// Stand-in for UMA's UMAExpressionSet (character library): the bone poses of a character's expressions.
using UnityEngine;

namespace UMA.PoseTools
{
    public class UMAExpressionSet : Object
    {
    }
}
