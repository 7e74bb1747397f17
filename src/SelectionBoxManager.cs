using System.Collections.Generic;

/// <summary>The world editor's selection boxes by category, each category shown or hidden.</summary>
public class SelectionBoxManager
{
	public static readonly SelectionBoxManager Instance = new SelectionBoxManager();

	private readonly Dictionary<string, SelectionCategory> categories = new Dictionary<string, SelectionCategory>();

	public Dictionary<string, SelectionCategory> GetCategories()
	{
		return this.categories;
	}

	public void SetVisible(string _category, bool _visible)
	{
		this.categories[_category].visible = _visible;
	}

	public bool IsVisible(string _category)
	{
		return this.categories[_category].visible;
	}
}
