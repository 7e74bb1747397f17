// Stand-in for NGUI's NGUITools (UI library): activation helpers, child instantiation and the UI's
// sound, which plays on an audio source beside the scene's audio listener.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject _go, bool _state)
    {
        if (_go != null)
        {
            _go.SetActive(_state);
        }
    }

    public static bool GetActive(GameObject _go)
    {
        return _go != null && _go.activeInHierarchy;
    }

    /// <summary>An instance of the prefab under the parent, in the parent's layer, with an identity local transform.</summary>
    public static GameObject AddChild(GameObject _parent, GameObject _prefab)
    {
        GameObject go = Object.Instantiate(_prefab);
        go.name = _prefab.name;
        go.transform.SetParent(_parent.transform, false);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = _parent.layer;
        return go;
    }

    public static AudioSource PlaySound(AudioClip _clip)
    {
        return PlaySound(_clip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip _clip, float _volume, float _pitch)
    {
        AudioListener listener = Object.FindObjectOfType<AudioListener>();
        if (_clip == null || listener == null)
        {
            return null;
        }
        AudioSource source = listener.GetComponent<AudioSource>() ?? listener.gameObject.AddComponent<AudioSource>();
        source.clip = _clip;
        source.volume = _volume;
        source.pitch = _pitch;
        source.Play();
        return source;
    }
}
