/*
 * Holds one bound attribute of a view: its raw text with {...} tokens, split into one BindingItem
 * per distinct token. RefreshValue substitutes each item's value into a copy of the raw text and
 * passes the result to the view's ParseAttribute, so the stored SourceText keeps its tokens for
 * the next refresh.
 */
using GUI_2;
using InControl;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BindingInfo
{
	private XUiView control;

	private string propName;

	private string sourceText;

	public List<BindingItem> bindingList = new List<BindingItem>();

	public XUiView Control
	{
		get
		{
			return this.control;
		}
		set
		{
			this.control = value;
		}
	}

	public string PropertyName
	{
		get
		{
			return this.propName;
		}
		set
		{
			this.propName = value;
		}
	}

	public string SourceText
	{
		get
		{
			return this.sourceText;
		}
		set
		{
			this.sourceText = value;
		}
	}

	public BindingInfo(XUiView control, string property, string sourceText)
	{
		this.Control = control;
		this.PropertyName = property;
		this.SourceText = sourceText;
		// Scans brace pairs from left to right, so "a {x} b {y} {x}" yields items for "{x}" and
		// "{y}" only. An opening brace with no later closing brace ends the scan.
		int num = this.SourceText.IndexOf("{");
		while (num != -1)
		{
			int num1 = this.SourceText.IndexOf("}", num);
			if (num1 == -1)
			{
				break;
			}
			string str = this.SourceText.Substring(num, num1 - num + 1);
			// The item is built before the duplicate check, so its constructor's controller lookup
			// also runs for repeated tokens.
			BindingItem bindingItem = new BindingItem(this, this.Control, str);
			bool flag = false;
			int num2 = 0;
			while (num2 < this.bindingList.Count)
			{
				if (this.bindingList[num2].SourceText != str)
				{
					num2++;
				}
				else
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				this.bindingList.Add(bindingItem);
			}
			num = this.SourceText.IndexOf("{", num1);
		}
	}

	public void RefreshValue(bool forceAll = false)
	{
		string sourceText = this.SourceText;
		for (int i = 0; i < this.bindingList.Count; i++)
		{
			BindingItem item = this.bindingList[i];
			// Replace swaps every occurrence of the token, which is why one item per distinct
			// token is enough.
			sourceText = sourceText.Replace(item.SourceText, item.GetValue(forceAll));
		}
		if (this.Control.ParseAttribute(this.PropertyName, sourceText, this.Control.Controller.Parent))
		{
		}
	}
}
