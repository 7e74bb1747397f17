// Stand-in for NGUI's UIAtlas (UI library): a texture atlas the sprites name. The art is not here, so an
// atlas is a blank placeholder known by its name.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
