// Stand-in for NGUI's UIButtonSound (UI library): the clip a button plays, with its volume and pitch.
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
    public AudioClip audioClip;

    public float volume = 1f;

    public float pitch = 1f;
}
