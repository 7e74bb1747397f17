/*
 * Holds a radius and a height as editable component fields, with no behavior.
 */
using UnityEngine;

namespace Clip
{
    public class CustomCharacterController : MonoBehaviour
    {
        public float Radius;
        public float Height;
    }
}
