/// <summary>One of a living entity's stats (health, food...): its value between 0 and its maximum.</summary>
public class Stat
{
	public readonly string Name;

	public float Value;

	public float Max;

	/// <summary>The value the stat had before buffs changed it.</summary>
	public float OriginalValue;

	public Stat(string _name, float _value, float _max)
	{
		this.Name = _name;
		this.Value = _value;
		this.Max = _max;
		this.OriginalValue = _value;
	}

	/// <summary>Adds to the value, kept between 0 and the maximum.</summary>
	public void Add(float _amount)
	{
		this.Value = UnityEngine.Mathf.Clamp(this.Value + _amount, 0f, this.Max);
	}

	public override string ToString()
	{
		return this.Name;
	}
}
