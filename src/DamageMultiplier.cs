/*
 * Holds a float multiplier per damage group, loaded from property keys under a prefix plus
 * "DamageBonus." and saved to or restored from a binary stream. Groups that were never set give 1.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class DamageMultiplier
{
	public DamageMultiplier()
	{
	}

	/// <summary>
	/// With prefix "Explosion", keys starting "Explosion.DamageBonus." are kept, so
	/// "Explosion.DamageBonus.wood" is stored under "wood".
	/// </summary>
	public DamageMultiplier(DynamicProperties _properties, string _prefix)
	{
		if (_prefix == null)
		{
			_prefix = string.Empty;
		}
		if (_prefix.Length > 0 && !_prefix.EndsWith("."))
		{
			_prefix += ".";
		}
		_prefix += COMMON_PREFIX;
		foreach (string text in _properties.Values.Keys)
		{
			if (text.StartsWith(_prefix))
			{
				string text2 = text.Substring(_prefix.Length);
				float val = Utils.ParseFloat(_properties.Values[text]);
				this.Add(text2, val);
			}
		}
	}

	private void Add(string key, float _value)
	{
		// A repeated key overwrites the earlier value.
		this.themap[key] = _value;
	}

	public float Get(string _group)
	{
		if (_group != null && this.themap != null && this.themap.ContainsKey(_group))
		{
			return this.themap[_group];
		}
		// 1 leaves damage unchanged.
		return 1f;
	}

	public void Read(BinaryReader _br)
	{
		this.themap.Clear();
		// The Int16 count matches Write; a repeated key in the stream makes Add throw.
		int num = (int)_br.ReadInt16();
		for (int i = 0; i < num; i++)
		{
			string key = _br.ReadString();
			float value = _br.ReadSingle();
			this.themap.Add(key, value);
		}
	}

	public void Write(BinaryWriter _bw)
	{
		// The count is cast to short, so Read expects no more than 32767 entries.
		_bw.Write((short)this.themap.Count);
		foreach (string text in this.themap.Keys)
		{
			_bw.Write(text);
			_bw.Write(this.themap[text]);
		}
	}

	private const string COMMON_PREFIX = "DamageBonus.";

	private Dictionary<string, float> themap = new Dictionary<string, float>();
}
