/*
 * Keeps three text inputs in sync with static settings on RoadCreator, in both directions. Init
 * finds the inputs by child id and hooks their change handlers. Those handlers write the axiom
 * text straight through and set the two integers only when the text parses. OnOpen copies the
 * current static values back into the inputs, and GetBindingValue serves the same values to UI
 * bindings by field name.
 */
using System.Collections.Generic;
using RWG2.MathUtils;
using UnityEngine;

public class XUiC_RWGLSystem : XUiController
{
	private List<XUiC_LSystemRuleEntry> leftRules;
	
	private List<XUiC_LSystemRandomEntry> rightRules;
	
	private XUiC_TextInput axiom;
	
	private XUiC_TextInput mod;
	
	private XUiC_TextInput level;
	
	/// <summary>
	/// Init has to run before OnOpen, because OnOpen writes to the inputs assigned here.
	/// </summary>
	public override void Init()
	{
		base.Init();
		axiom = (XUiC_TextInput)GetChildById("axiom");
		axiom.OnChangeHandler += Axiom_OnChangeHandler;
		mod = (XUiC_TextInput)GetChildById("mod");
		mod.OnChangeHandler += Mod_OnChangeHandler;
		level = (XUiC_TextInput)GetChildById("level");
		level.OnChangeHandler += Level_OnChangeHandler;
	}
	
	private void Level_OnChangeHandler(XUiController _sender, string _text)
	{
		int result = 0;
		// Text that does not parse, such as "" or "abc", leaves Level at its previous value.
		if (int.TryParse(_text, out result))
		{
			RoadCreator.Level = result;
		}
	}
	
	private void Mod_OnChangeHandler(XUiController _sender, string _text)
	{
		int result = 0;
		if (int.TryParse(_text, out result))
		{
			RoadCreator.LenMod = result;
		}
	}
	
	private void Axiom_OnChangeHandler(XUiController _sender, string _text)
	{
		RoadCreator.Axiom = _text;
	}
	
	public override void OnOpen()
	{
		base.OnOpen();
		axiom.Text = RoadCreator.Axiom;
		mod.Text = RoadCreator.LenMod.ToString();
		level.Text = RoadCreator.Level.ToString();
	}
	
	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		if (fieldName != null)
		{
			switch (fieldName)
			{
			case "axiom":
				value = RoadCreator.Axiom;
				return true;
			case "mod":
				value = RoadCreator.LenMod.ToString();
				return true;
			case "level":
				value = RoadCreator.Level.ToString();
				return true;
			case "":
				break;
			}
		}
		// Any other field name, including the empty one, falls through to the base lookup.
		return base.GetBindingValue(ref value, binding);
	}
}
