// Stand-in for NGUI's TweenScale (UI library): moves its object's local scale to a target over a
// duration, by the frame's time; a zero duration sets the scale at once.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from;

    public Vector3 to;

    public float duration;

    private float elapsed;

    public static TweenScale Begin(GameObject _go, float _duration, Vector3 _scale)
    {
        TweenScale tween = _go.GetComponent<TweenScale>() ?? _go.AddComponent<TweenScale>();
        tween.from = _go.transform.localScale;
        tween.to = _scale;
        tween.duration = _duration;
        tween.elapsed = 0f;
        tween.enabled = true;
        if (_duration <= 0f)
        {
            _go.transform.localScale = _scale;
            tween.enabled = false;
        }
        return tween;
    }

    protected void Update()
    {
        this.elapsed += Time.deltaTime;
        float t = Mathf.Clamp01(this.elapsed / this.duration);
        this.transform.localScale = new Vector3(Mathf.Lerp(this.from.x, this.to.x, t), Mathf.Lerp(this.from.y, this.to.y, t), Mathf.Lerp(this.from.z, this.to.z, t));
        if (t >= 1f)
        {
            this.enabled = false;
        }
    }
}
