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

	/// <summary>A box of the category (made the first time one is added to it), by name, at the block position with the size.</summary>
	public void AddSelectionBox(string _category, string _name, Vector3i _position, Vector3i _size, bool _bDrawDirection)
	{
		SelectionCategory category;
		if (!this.categories.TryGetValue(_category, out category))
		{
			category = new SelectionCategory { name = _category };
			this.categories[_category] = category;
		}
		category.boxes[_name] = new SelectionBox { position = _position, size = _size };
	}

	/// <summary>Makes the box the active (selected) one of its category, or not.</summary>
	public void SetActive(string _category, string _name, bool _active)
	{
		this.categories[_category].boxes[_name].active = _active;
	}
}
