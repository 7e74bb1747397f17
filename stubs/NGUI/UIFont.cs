// Stand-in for NGUI's UIFont (UI library): a bitmap font, known by its name.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
