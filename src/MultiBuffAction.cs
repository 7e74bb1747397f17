using System.Collections.Generic;

/// <summary>
/// Helpers for the buff actions.
/// </summary>
public static class MultiBuffAction
{
    /// <summary>The comma-separated category names, trimmed.</summary>
    public static List<string> ParseCategories(string _categories)
    {
        List<string> list = new List<string>();
        foreach (string category in _categories.Split(','))
        {
            if (category.Trim().Length > 0)
            {
                list.Add(category.Trim());
            }
        }
        return list;
    }
}
