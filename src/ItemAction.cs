using System.Collections.Generic;

/// <summary>
/// What an item does when used (items.xml "ActionN" names its class, ItemAction + that name; the
/// "ActionN." properties set it up): its reach and delay between uses, with the buffs it gives.
/// </summary>
public class ItemAction
{
	public List<MultiBuffClassAction> BuffActions;

	public float Range;

	public float Delay = 1f;

	public virtual void ReadFrom(DynamicProperties _props, string _prefix)
	{
		this.Range = ItemAction.ReadFloat(_props, _prefix + "Range");
		if (_props.Contains(_prefix + "Delay"))
		{
			this.Delay = ItemAction.ReadFloat(_props, _prefix + "Delay");
		}
	}

	public virtual void ExecuteAction(ItemActionData _actionData, bool _bReleased)
	{
	}

	protected static string[] ReadList(DynamicProperties _props, string _name)
	{
		string value;
		return _props.Values.TryGetValue(_name, out value) ? value.Split(',') : new string[0];
	}

	protected static float ReadFloat(DynamicProperties _props, string _name)
	{
		string value;
		return _props.Values.TryGetValue(_name, out value) ? Utils.ParseFloat(value) : 0f;
	}
}
