/*
 * Four integer margins, with shorthand constructors and a parser for comma-separated text.
 */
using System;

public class XUi_Thickness
{
	public int left;

	public int top;

	public int right;

	public int bottom;

	public XUi_Thickness(int newLeft, int newTop, int newRight, int newBottom)
	{
		this.left = newLeft;
		this.top = newTop;
		this.right = newRight;
		this.bottom = newBottom;
	}

	public XUi_Thickness(int newLeftRight, int newTopBottom) : this(newLeftRight, newTopBottom, newLeftRight, newTopBottom)
	{
	}

	public XUi_Thickness(int newSides) : this(newSides, newSides, newSides, newSides)
	{
	}

	public static XUi_Thickness Parse(string _s)
	{
		// One value sets all sides. Two values set left/right, then top/bottom, so "4,8" gives
		// 4,8,4,8. Four values set left, top, right and bottom. Any other count gives zero on all
		// sides, and a non-numeric piece makes int.Parse throw.
		string[] strArrays = _s.Split(',');
		switch (strArrays.Length)
		{
			case 1:
			{
				return new XUi_Thickness(int.Parse(strArrays[0]));
			}
			case 2:
			{
				return new XUi_Thickness(int.Parse(strArrays[0]), int.Parse(strArrays[1]));
			}
			case 4:
			{
				return new XUi_Thickness(int.Parse(strArrays[0]), int.Parse(strArrays[1]), int.Parse(strArrays[2]), int.Parse(strArrays[3]));
			}
			default:
			{
				return new XUi_Thickness(0);
			}
		}
	}
}
