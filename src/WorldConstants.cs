using UnityEngine;

/// <summary>Values the world's drawing shares.</summary>
public class WorldConstants
{
	/// <summary>The empty texture rect: paint texture 0 is no texture.</summary>
	public static readonly Rect uvRectZero = new Rect(0f, 0f, 0f, 0f);
}
