using UnityEngine;

/// <summary>The colour that marks an item's quality: one for each hundred points of quality (0 to 600).</summary>
public static class QualityInfo
{
	private static readonly Color32[] tierColors = new Color32[]
	{
		new Color32(128, 128, 128, 255),
		new Color32(166, 98, 43, 255),
		new Color32(230, 162, 39, 255),
		new Color32(228, 228, 48, 255),
		new Color32(58, 180, 58, 255),
		new Color32(45, 110, 200, 255),
		new Color32(150, 60, 200, 255)
	};

	public static Color32 GetQualityColor(int _quality)
	{
		return QualityInfo.tierColors[Mathf.Clamp(_quality / 100, 0, QualityInfo.tierColors.Length - 1)];
	}
}
