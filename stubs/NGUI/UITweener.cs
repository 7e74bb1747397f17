// Stand-in for NGUI's UITweener (UI library): moves a value from where it was to its target over the
// tween's duration, eased as its method says, each frame while enabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public Method method;

    public float duration = 1f;

    protected float factor;

    protected void Update()
    {
        this.factor = this.duration > 0f ? Mathf.Clamp01(this.factor + Time.deltaTime / this.duration) : 1f;
        float val = this.factor;
        if (this.method == Method.EaseInOut)
        {
            val = val * val * (3f - 2f * val);
        }
        this.OnUpdate(val);
        if (this.factor >= 1f)
        {
            this.enabled = false;
        }
    }

    protected abstract void OnUpdate(float _factor);
}
