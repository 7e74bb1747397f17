/*
 * A Unity component that stores one view index, starting at -1.
 */
using UnityEngine;

public class XUiViewLink : MonoBehaviour
{
    public int viewIndex = -1;
}
