using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// this class manages world-space decals and their fading.
/// 
/// you can also use this to modify the limits on decals during
/// gameplay by calling 'MaxDecals' and 'FadedDecals'
/// </summary>
public sealed class vp_DecalManager
{

	/// <summary>
	/// singleton management required for the singleton to work
	/// </summary>
	public static readonly vp_DecalManager instance = new vp_DecalManager();
	/// <summary>
	/// Runs before first use so FADERate and FADEDIndex match the default limits. Otherwise both
	/// stay 0 until a limit is set.
	/// </summary>
	static vp_DecalManager() { CalculateFadedIndex(); }	// set up the fading values from the defaults
	vp_DecalManager() { }  // avoid external instantiation

	// this is the list that holds all decals. decal prefabs are added to it as soon as
	// they spawn. see Add()
	static List<GameObject> decalObjects = new List<GameObject>();

	// decal count that triggers the manager to destroy the oldest decal in the list.
	// NOTE: make sure not to go overboard here (like, 1000 on a mobile build..)
	static float MAXDecals = 100.0f;

	// the number of decals that are affected by the fading script ("FadeDecals()")
	static float FADEDDecals = 20.0f;

	// these are decal fading variables. nothing to see here.
	static float FADEDIndex = 0;
	static float FADERate = 0;


	/// <summary>
	/// this property lets you set the max amount of decal based
	/// on how many a player has murdered the scene with.
	/// as it is run-time accurate, it will update itself immediately.
	/// </summary>
	public static float MaxDecals
	{
		get
		{
			return MAXDecals;
		}
		set
		{
			MAXDecals = value;
			CalculateFadedIndex();
		}
	}


	/// <summary>
	/// this property lets you set how many decals get to use fancy
	/// fading routines. if this value is greater than MAXDecals,
	/// it will give you an error and discard the input.
	/// as it is run-time accurate, it will update itself immediately.
	/// </summary>
	public static float FadedDecals
	{
		get
		{
			return FADEDDecals;
		}
		set
		{
			// The value is rejected rather than clamped, so FADEDDecals keeps its previous value.
			if (value > MAXDecals)
			{
				Debug.LogError("Error: FadedDecals cannot exceed MaxDecals.");
				return;
			}
			FADEDDecals = value;
			CalculateFadedIndex();
		}
	}


	/// <summary>
	/// decal objects are added through this routine.
	/// </summary>
	/// <param name="decal"></param>
	public static void Add(GameObject decal)
	{
		// fresh decal = set alpha to opaque (this prevents new decals
		// from reusing the alpha value of a decal with the same id)
		if (decalObjects.Contains(decal))
			decalObjects.Remove(decal);

		// Forcing alpha back to 1 restarts the fade for a decal that was re-added, since it moves
		// to the end of the list.
		Color c = decal.GetComponent<Renderer>().material.color;
		c.a = 1;
		decal.GetComponent<Renderer>().material.color = c;


		// add the decal to the list
		decalObjects.Add(decal);

		// Fading and removal happen only here, once per added decal, not per frame.
		FadeDecals();
	}


	/// <summary>
	/// this manages fading of decals.
	/// </summary>
	static void FadeDecals()
	{
		// FADING –  fade out distant decals if
		// the amount of decals exceeds fadedIndex and manage
		// the fading so that when the alpha runs out =
		// a decal is destroyed
		if (decalObjects.Count > FADEDIndex)
		{
			// Only the oldest entries fade, meaning everything beyond the newest FADEDIndex
			// decals. With 100 decals and the defaults, items 0..19 lose 0.05 alpha each.
			for (int i = 0; i < decalObjects.Count - FADEDIndex; i++)
			{
				if (decalObjects[i] != null)
				{
					// decay decal index if it's within the
					// range of how many decals should be faded IMPORTANT!
					Color c = decalObjects[i].GetComponent<Renderer>().material.color;
					c.a -= FADERate;
					decalObjects[i].GetComponent<Renderer>().material.color = c;
				}
			}
		}
		// remove first in list if it's alpha is equal to or smaller than zero
		if (decalObjects[0] != null)
		{
			// Only the front entry is checked, so at most one decal is removed per Add.
			if (decalObjects[0].GetComponent<Renderer>().material.color.a <= 0)
			{
				vp_Utility.Destroy(decalObjects[0]);
				decalObjects.Remove(decalObjects[0]);
			}
		}
		else
		{
			// A null entry (a decal destroyed elsewhere) is dropped without further checks.
			decalObjects.RemoveAt(0);
		}
	}


	/// <summary>
	/// calculates FADEDIndex and stuff for the FadeDecals function above
	/// </summary>
	static void CalculateFadedIndex()
	{
		// Raising MAXDecals keeps FADEDIndex from going negative.
		if (MAXDecals < FADEDDecals)
			MAXDecals = FADEDDecals;

		// This simplifies to 1 / FADEDDecals. With 20 faded decals the rate is 0.05, so alpha
		// reaches zero after 20 more adds.
		FADERate = MAXDecals / FADEDDecals / MAXDecals; //makes fading smooth

		// With the defaults of 100 and 20, the newest 80 decals stay fully opaque.
		FADEDIndex = MAXDecals - FADEDDecals;
	}


	/// <summary>
	/// logs the number of decals currently in the scene (slow!)
	/// </summary>
	static void DebugDecals()
	{

		int visibleDecals = 0;
		int invisibleDecals = 0;

		foreach (GameObject d in decalObjects)
		{
			if (d.GetComponent<Renderer>().material.color.a == 1)
				visibleDecals++;
			else
				invisibleDecals++;
		}
		Debug.Log(
			"Decals in scene: " + decalObjects.Count + ", "
			+ "Unfaded: " + visibleDecals + ", "
			+ "Faded: " + invisibleDecals
		);

	}

}
