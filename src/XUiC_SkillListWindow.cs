/*
 * Wraps the skill list, links it back to this window and to the category list, and supplies
 * bindings for the filtered skill count and the selected category's box and detail text. A
 * category change only stores the box and detail strings. The count is read from the skill list
 * each time the binding is evaluated, which happens after XUiC_SkillList refreshes this window.
 */
using UnityEngine;

public class XUiC_SkillListWindow : XUiController
{
	public override void Init()
	{
		base.Init();
		// The localized count pattern is read once here, then formatted with the filtered count in
		// the selectedskillcount binding.
		this.skillCountFormatter = Localization.Get("xuiSkillCount", string.Empty);
		this.skillList = base.GetChildByType<XUiC_SkillList>();
		XUiC_CategoryList childByType = base.GetChildByType<XUiC_CategoryList>();
		if (childByType != null)
		{
			this.categoryList = (XUiC_CategoryList)childByType;
			this.categoryList.CategoryChanged += this.categoryList_CategoryChanged;
		}
		// The skill list uses both references: it resets the category through CategoryList when
		// the search text changes, and it refreshes this window after each rebuild. CategoryList
		// stays null when there is no category list child.
		this.skillList.CategoryList = this.categoryList;
		this.skillList.SkillListWindow = this;
	}

	private void categoryList_CategoryChanged(string _categoryName, string _categoryBox, string _categoryDetail)
	{
		this.selectedCategoryBox = _categoryBox;
		this.selectedCategoryDetail = _categoryDetail;
		this.skillCount = this.skillList.GetFilteredSkillCount();
	}

	public override bool GetBindingValue(ref string value, BindingItem binding)
	{
		string fieldName = binding.FieldName;
		switch (fieldName)
		{
		case "selectedskillcount":
			value = string.Empty;
			if (this.skillList != null)
			{
				value = string.Format(this.skillCountFormatter, this.skillList.GetFilteredSkillCount());
			}
			return true;
		case "categorybox":
			value = this.selectedCategoryBox;
			return true;
		case "categorydetail":
			value = this.selectedCategoryDetail;
			return true;
		}
		return false;
	}

	private int skillCount;

	private XUiC_CategoryList categoryList;

	private XUiC_SkillList skillList;

	private string skillCountFormatter = string.Empty;

	private string selectedCategoryBox = "$";

	private string selectedCategoryDetail = string.Empty;
}
