/// <summary>
/// Eating, drinking or healing: on release it adds its gains to the user's stats. Consume false
/// keeps the item (a tool such as a water filter).
/// </summary>
public class ItemActionEat : ItemAction
{
	public float GainHealth;

	public float GainStamina;

	public float GainFood;

	public float GainWater;

	public float GainGas;

	public float GainWellness;

	public bool Consume = true;

	public override void ReadFrom(DynamicProperties _props, string _prefix)
	{
		this.GainHealth = ItemAction.ReadFloat(_props, _prefix + "Gain_health");
		this.GainStamina = ItemAction.ReadFloat(_props, _prefix + "Gain_stamina");
		this.GainFood = ItemAction.ReadFloat(_props, _prefix + "Gain_food");
		this.GainWater = ItemAction.ReadFloat(_props, _prefix + "Gain_water");
		this.GainGas = ItemAction.ReadFloat(_props, _prefix + "Gain_gas");
		this.GainWellness = ItemAction.ReadFloat(_props, _prefix + "Gain_wellness");
		string value;
		this.Consume = !_props.Values.TryGetValue(_prefix + "Consume", out value) || bool.Parse(value);
	}

	public override void ExecuteAction(ItemActionData _actionData, bool _bReleased)
	{
		if (!_bReleased)
		{
			return;
		}
		EntityStats stats = _actionData.holdingEntity.Stats;
		stats.Health.Add(this.GainHealth);
		stats.Stamina.Add(this.GainStamina);
		stats.Food.Add(this.GainFood);
		stats.Water.Add(this.GainWater);
		stats.Gassiness.Add(this.GainGas);
		stats.Wellness.Add(this.GainWellness);
	}
}
