// Stand-in for NGUI's TweenPosition (UI library): tweens its object's local position to a target.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;

    public Vector3 to;

    public Vector3 value
    {
        get { return this.transform.localPosition; }
        set { this.transform.localPosition = value; }
    }

    public static TweenPosition Begin(GameObject _go, float _duration, Vector3 _pos)
    {
        TweenPosition tween = _go.GetComponent<TweenPosition>() ?? _go.AddComponent<TweenPosition>();
        tween.from = tween.value;
        tween.to = _pos;
        tween.duration = _duration;
        tween.factor = 0f;
        tween.enabled = true;
        if (_duration <= 0f)
        {
            tween.value = _pos;
            tween.enabled = false;
        }
        return tween;
    }

    protected override void OnUpdate(float _factor)
    {
        this.value = this.from + (this.to - this.from) * _factor;
    }
}
