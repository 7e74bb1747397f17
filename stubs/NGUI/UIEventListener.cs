// Stand-in for NGUI's UIEventListener (UI library): hands the event messages its object receives on to
// the delegates set on it.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject _go);

    public delegate void BoolDelegate(GameObject _go, bool _state);

    public VoidDelegate onClick;

    public BoolDelegate onHover;

    public static UIEventListener Get(GameObject _go)
    {
        UIEventListener listener = _go.GetComponent<UIEventListener>();
        return listener != null ? listener : _go.AddComponent<UIEventListener>();
    }

    private void OnClick()
    {
        if (this.onClick != null)
        {
            this.onClick(this.gameObject);
        }
    }

    private void OnHover(bool _isOver)
    {
        if (this.onHover != null)
        {
            this.onHover(this.gameObject, _isOver);
        }
    }
}
