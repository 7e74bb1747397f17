/*
 * Binds a text input to one game preference named by gamePrefEnumStr: each change or paste writes
 * the text to it, except for PlayerPassword, which is left unwritten. Submitting the input sends
 * OnPress to the start button when one is set.
 */
using System;
using UnityEngine;

public class NGuiEdtGamePref : MonoBehaviour
{
	protected void Start()
	{
		EventDelegate.Add(base.GetComponent<UIInput>().onSubmit, new EventDelegate.Callback(this.AutoClick));
		EventDelegate.Add(base.GetComponent<UIInput>().onChange, new EventDelegate.Callback(this.OnInputDelegate));
	}

	protected void OnInputDelegate()
	{
		this.OnInput(UIInput.current.value);
	}

	protected void OnInput(string input)
	{
		if (this.gamePrefEnumStr == null || this.gamePrefEnumStr.Length == 0)
		{
			return;
		}
		// The component's current value is stored, not the argument.
		string value = base.GetComponent<UIInput>().value;
		// Enum.Parse throws if the name is not an EnumGamePrefs member; the name is parsed again
		// on every edit.
		EnumGamePrefs enumGamePrefs = (EnumGamePrefs)Enum.Parse(typeof(EnumGamePrefs), this.gamePrefEnumStr);
		if (enumGamePrefs == EnumGamePrefs.PlayerPassword)
		{
		}
		else
		{
			GamePrefs.Set(enumGamePrefs, value);
		}
	}

	protected void AutoClick()
	{
		if (this.btnStart)
		{
			this.btnStart.SendMessage("OnPress", SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void PastedInput(string pastedInput)
	{
		if (this.gamePrefEnumStr == null || this.gamePrefEnumStr.Length == 0)
		{
			return;
		}
		// The pasted text replaces the field's whole value.
		base.GetComponent<UIInput>().value = pastedInput;
		EnumGamePrefs enumGamePrefs = (EnumGamePrefs)Enum.Parse(typeof(EnumGamePrefs), this.gamePrefEnumStr);
		if (enumGamePrefs == EnumGamePrefs.PlayerPassword)
		{
		}
		else
		{
			GamePrefs.Set(enumGamePrefs, pastedInput);
		}
	}

	public Transform btnStart;

	public string gamePrefEnumStr;
}
