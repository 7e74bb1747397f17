using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// A row of category tabs (the XUiC_CategoryEntry controllers below it): a click on a tab or
/// SetCategory makes its category the current one and tells the listeners of CategoryChanged the
/// category's name, display name and icon. The tabs of a workstation come from
/// Data/XUi/categories.xml: &lt;categories&gt;&lt;workstation name&gt;&lt;category name icon
/// display_name/&gt; (the display name a localization key, the name by default).
/// </summary>
public class XUiC_CategoryList : XUiController
{
	private XUiC_CategoryEntry[] categoryButtons = new XUiC_CategoryEntry[0];

	private XUiC_CategoryEntry currentCategory;

	public event XUiEvent_CategoryChangedEventHandler CategoryChanged;

	public XUiC_CategoryEntry CurrentCategory
	{
		get
		{
			return this.currentCategory;
		}
		set
		{
			if (this.currentCategory != null)
			{
				this.currentCategory.Selected = false;
			}
			this.currentCategory = value;
			if (this.currentCategory != null)
			{
				this.currentCategory.Selected = true;
			}
		}
	}

	public string CurrentCategorySpriteName
	{
		get
		{
			return this.currentCategory != null ? this.currentCategory.SpriteName : string.Empty;
		}
	}

	public override void Init()
	{
		base.Init();
		this.categoryButtons = this.GetChildrenByType<XUiC_CategoryEntry>();
		for (int i = 0; i < this.categoryButtons.Length; i++)
		{
			this.categoryButtons[i].CategoryList = this;
		}
	}

	public string GetCategory()
	{
		return this.currentCategory != null ? this.currentCategory.CategoryName : string.Empty;
	}

	/// <summary>Makes the tab of the category current (none for a name no tab has, such as the empty one) and tells the listeners.</summary>
	public void SetCategory(string _name)
	{
		this.CurrentCategory = System.Array.Find(this.categoryButtons, _b => _b.CategoryName != string.Empty && _b.CategoryName == _name);
		this.OnCategoryClicked();
	}

	public void OnCategoryClicked()
	{
		if (this.CategoryChanged != null)
		{
			XUiC_CategoryEntry entry = this.currentCategory;
			this.CategoryChanged(entry != null ? entry.CategoryName : string.Empty, entry != null ? entry.CategoryDisplayName : string.Empty, entry != null ? entry.SpriteName : string.Empty);
		}
	}

	/// <summary>Fills the tabs with the workstation's categories, the tabs left over empty; false when the workstation has none.</summary>
	public bool SetupCategoriesByWorkstation(string _workstation)
	{
		string dir = Path.Combine(Application.dataPath, "XUi");
		XmlNodeList categories = null;
		if (File.Exists(Path.Combine(dir, "categories.xml")))
		{
			foreach (XmlElement workstation in new XmlFile(dir, "categories").XmlDoc.DocumentElement.GetElementsByTagName("workstation"))
			{
				if (workstation.GetAttribute("name") == _workstation)
				{
					categories = workstation.GetElementsByTagName("category");
				}
			}
		}
		for (int i = 0; i < this.categoryButtons.Length; i++)
		{
			XmlElement category = categories != null && i < categories.Count ? (XmlElement)categories[i] : null;
			XUiC_CategoryEntry button = this.categoryButtons[i];
			button.CategoryName = category != null ? category.GetAttribute("name") : string.Empty;
			button.SpriteName = category != null ? category.GetAttribute("icon") : string.Empty;
			button.CategoryDisplayName = category == null ? string.Empty : Localization.Get(category.HasAttribute("display_name") ? category.GetAttribute("display_name") : button.CategoryName);
		}
		this.CurrentCategory = null;
		return categories != null && categories.Count > 0;
	}
}
