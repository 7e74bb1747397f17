/*
 * Parses one "{field}" or "{field, mode}" token and finds the controller that supplies its value
 * by walking up from the view's controller. GetValue then reads through that controller and caches
 * the result in CurrentValue. A Once binding turns Complete after its first successful read, and
 * from then on it returns the cache unless forceAll is set.
 */
using System;
using System.Collections.Generic;

public class BindingItem
{
	private BindingInfo parent;

	private BindingItem.BindingTypes bindingType;

	private string fieldName;

	private string sourceText;

	private XUiController dataContext;

	public string CurrentValue = string.Empty;

	public BindingInfo Parent
	{
		get
		{
			return this.parent;
		}
		set
		{
			this.parent = value;
		}
	}

	public BindingItem.BindingTypes BindingType
	{
		get
		{
			return this.bindingType;
		}
		set
		{
			this.bindingType = value;
		}
	}

	public string FieldName
	{
		get
		{
			return this.fieldName;
		}
		set
		{
			this.fieldName = value;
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

	public XUiController DataContext
	{
		get
		{
			return this.dataContext;
		}
		set
		{
			this.dataContext = value;
		}
	}

	public BindingItem(BindingInfo parent, XUiView control, string sourceText)
	{
		this.Parent = parent;
		this.SourceText = sourceText;
		string str = sourceText.Substring(1, sourceText.Length - 2);
		// Splitting on both comma and space turns "name, once" into ["name", "", "once"]. The
		// empty piece matches no mode, and when several modes are given the last known one wins.
		// An unknown mode leaves the default, Always.
		string[] strArrays = str.Split(", ".ToCharArray());
		if (strArrays.Length <= 1)
		{
			this.FieldName = str;
		}
		else
		{
			int num = 1;
			while (num < strArrays.Length)
			{
				string lower = strArrays[num].ToLower();
				string str1 = lower;
				if (lower != null)
				{
					Dictionary<string, int> strs = new Dictionary<string, int>(2)
					{
						{ "once", 0 },
						{ "always", 1 }
					};
					if (strs.TryGetValue(str1, out int num1))
					{
						switch (num1)
						{
							case 0:
							{
								this.BindingType = BindingItem.BindingTypes.Once;
								break;
							}
							case 1:
							{
								this.BindingType = BindingItem.BindingTypes.Always;
								break;
							}
						}
					}
				}
				num++;
			}
			this.FieldName = strArrays[0];
		}
		XUiController controller = control.Controller;
		// Plain XUiController instances are skipped. The first subclass whose GetBindingValue
		// accepts this field becomes the data context and registers the parent BindingInfo through
		// AddBinding. If no subclass accepts, DataContext keeps the last subclass tried, or stays
		// null when there was none.
		while (controller != null)
		{
			if (controller.GetType() != typeof(XUiController))
			{
				this.DataContext = controller;
				string empty = string.Empty;
				if (this.DataContext.GetBindingValue(ref empty, this))
				{
					this.DataContext.AddBinding(parent);
					return;
				}
			}
			controller = controller.Parent;
		}
	}

	public string GetValue(bool forceAll = false)
	{
		if (this.BindingType == BindingItem.BindingTypes.Complete)
		{
			if (!forceAll)
			{
				return this.CurrentValue;
			}
		}
		if (this.DataContext.GetBindingValue(ref this.CurrentValue, this) && this.BindingType == BindingItem.BindingTypes.Once)
		{
			this.BindingType = BindingItem.BindingTypes.Complete;
		}
		return this.CurrentValue;
	}

	public enum BindingTypes
	{
		Always,
		Once,
		Complete
	}
}
