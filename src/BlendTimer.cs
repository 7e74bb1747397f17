/// <summary>A value that moves to its target in a set time, linearly, as it is ticked.</summary>
public class BlendTimer
{
    public float Value;

    public float Target;

    private float start;

    private float duration;

    private float elapsed;

    public BlendTimer(float _value)
    {
        this.Value = _value;
        this.Target = _value;
    }

    public void BlendTo(float _target, float _time)
    {
        this.start = this.Value;
        this.Target = _target;
        this.duration = _time;
        this.elapsed = 0f;
    }

    public void Tick(float _dt)
    {
        this.elapsed += _dt;
        this.Value = this.duration <= 0f || this.elapsed >= this.duration ? this.Target : this.start + (this.Target - this.start) * (this.elapsed / this.duration);
    }
}
