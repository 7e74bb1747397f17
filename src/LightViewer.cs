/*
 * Draws debug gizmos around the lights returned by FindObjectsOfType, skipping directional ones,
 * and can also switch those lights off for a while. While the GameManager debug flag is on, Update
 * rebuilds the whole gizmo set whenever the main camera has moved more than one unit or
 * updateFrequency_ seconds of real time have passed. Before each rebuild it destroys the previous
 * set, which is tracked in objects_. TurnOffAllLights records each light's enabled state in
 * disabled_, and TurnOnAllLights restores it. While disabled_ holds entries, Update leaves the
 * gizmos alone. Disable, which OnDestroy also runs, destroys the gizmos, restores the lights and
 * drops the cached light array.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightViewer : MonoBehaviour
{
	/// <summary>
	/// Real time of the last gizmo rebuild, compared against updateFrequency_.
	/// </summary>
	private float updateTime_;
	/// <summary>
	/// Lights found by the last FindObjectsOfType call. It is null after Disable and is filled
	/// again by TurnOffAllLights or by the next rebuild.
	/// </summary>
	private Light[] lights_;

	/// <summary>
	/// Gizmo prefabs. Each is loaded from Resources on the first Update that finds its field null.
	/// </summary>
	private GameObject spotRange_;
	private GameObject spotShadow_spot_;
	private GameObject spotNoshadow_spot_;
	private GameObject spotNoshadow_arrow_;
	private GameObject spotShadow_arrow_;
	private GameObject spotShadow_wall_;
	private GameObject spotNoshadow_wall_;
	/// <summary>
	/// Every gizmo instantiated by the current rebuild. All of them are destroyed before the next
	/// rebuild and in Disable.
	/// </summary>
	private List<GameObject> objects_ = new List<GameObject>();
	/// <summary>
	/// Scratch lists that a rebuild fills, split by shadow mode, and empties at its end.
	/// </summary>
	private List<Light> pointShadow_lights_;
	private List<Light> pointNoshadow_lights_;
	/// <summary>
	/// Seconds of real time between rebuilds while the camera stays still; the default is 1.
	/// </summary>
	private float updateFrequency_ = 1;
	/// <summary>
	/// Camera position at the last rebuild. A move of more than one unit away from it triggers
	/// another rebuild.
	/// </summary>
	private Vector3 lastCameraPosition_ = Vector3.zero;

	public bool On()
	{
		// True while any light is held off by TurnOffAllLights, or while the debug flag is set.
		return disabled_.Count > 0 || GameManager.Instance.DebugLightViewerEnabled;
	}

	public void OnDestroy()
	{
		Disable();
	}

	public void SetUpdateFrequency(float _updateFrequency)
	{
		updateFrequency_ = _updateFrequency;
	}

	public void Disable()
	{
		for (int i = 0; i < objects_.Count; i++)
		{
			// DestroyImmediate removes the gizmo at once instead of after the current frame, so no
			// stale copies overlap the next set.
			DestroyImmediate(objects_[i]);
		}
		objects_.Clear();
		TurnOnAllLights();
		// Clearing the cache makes the next use search the scene again.
		lights_ = null;
	}

	/// <summary>
	/// Maps each light that was switched off to its enabled state from before. This lets
	/// TurnOnAllLights leave lights that were already off switched off.
	/// </summary>
	private Dictionary<Light, bool> disabled_ = new Dictionary<Light, bool>();
	public void TurnOnAllLights()
	{
		foreach (var entry in disabled_)
		{
			// Lights destroyed since being switched off compare equal to null under Unity's
			// overloaded equality, so they are skipped.
			if (entry.Key != null)
				entry.Key.enabled = entry.Value;
		}
		disabled_.Clear();
	}

	public void TurnOffAllLights()
	{
		if (lights_ == null)
			lights_ = FindObjectsOfType<Light>();
		
		// Add throws on a key already present, so lights already switched off are restored and the map emptied first.
		TurnOnAllLights();
		for (int i = 0; i < lights_.Length; i++)
		{
			// Directional lights stay on. Null entries are lights destroyed since the array was
			// cached.
			if (lights_[i] == null || lights_[i].type == LightType.Directional) continue;
			disabled_.Add(lights_[i], lights_[i].enabled);
			lights_[i].enabled = false;
		}
	}

	public void Update()
	{
		// While lights are held off, Update neither rebuilds nor calls Disable. The lights stay
		// off until TurnOnAllLights or Disable is called from elsewhere.
		if (disabled_.Count > 0) return;
		// With the flag cleared, Disable runs on every such frame. After the first run it has no
		// gizmos left to destroy.
		if (!GameManager.Instance.DebugLightViewerEnabled)
		{
			Disable();
			return;
		}

		if (spotRange_ == null)
		{
			spotRange_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/SpotLightRange");
		}
		if (spotShadow_spot_ == null)
		{
			spotShadow_spot_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/ShadowLight");
		}
		if (spotNoshadow_spot_ == null)
		{
			spotNoshadow_spot_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/NoshadowLight");
		}
		if (spotNoshadow_arrow_ == null)
		{
			spotNoshadow_arrow_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/SpotLightFaceNoShadow");
		}
		if (spotShadow_arrow_ == null)
		{
			spotShadow_arrow_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/SpotLightFaceShadow");
		}
		if (spotShadow_wall_ == null)
		{
			spotShadow_wall_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/SpotLightFaceShadowWall");
		}
		if (spotNoshadow_wall_ == null)
		{
			spotNoshadow_wall_ = Resources.Load<GameObject>("Debug/Gizmos/SpotLight/SpotLightFaceNoShadowWall");
		}
		// Example: with updateFrequency_ 1 and the last rebuild at 10.0 s, a still camera triggers
		// the next rebuild at 11.0 s. A two-unit camera move triggers one at once.
		if (((lastCameraPosition_ - Camera.main.transform.position).magnitude > 1) || (UnityEngine.Time.realtimeSinceStartup >= updateTime_ + updateFrequency_))
		{
			// The scene is searched again on every rebuild, so lights that were added or removed
			// are picked up.
			lights_ = FindObjectsOfType<Light>();

			for (int i = 0; i < objects_.Count; i++)
			{
				DestroyImmediate(objects_[i]);
			}
			objects_.Clear();

			//create point list
			Color showcolor = Color.white;
			if (pointShadow_lights_ == null) pointShadow_lights_ = new List<Light>();
			if (pointNoshadow_lights_ == null) pointNoshadow_lights_ = new List<Light>();

			for (int i = 0; i < lights_.Length; i++)
			{
				if (lights_[i].type == LightType.Directional) continue;

				// Shadow casters go into pointShadow_lights_ and lights casting no shadows into
				// pointNoshadow_lights_.
				if (lights_[i].shadows != LightShadows.None)
					pointShadow_lights_.Add(lights_[i]);
				else
					pointNoshadow_lights_.Add(lights_[i]);
			}

			for (int i = 0; i < pointShadow_lights_.Count; i++)
			{
				if (pointShadow_lights_[i].type == LightType.Directional) continue;

				GameObject gizmo = GameObject.Instantiate(spotRange_) as GameObject;

				gizmo.transform.position = pointShadow_lights_[i].transform.position;
				// Scale is twice the light's range on each axis; for example, range 5 gives scale
				// 10.
				gizmo.transform.localScale = Vector3.one * pointShadow_lights_[i].range * 2;
				gizmo.transform.parent = GameManager.Instance.gameObject.transform;
				// Sorting orders give each gizmo kind its own band. With 2 shadow lights and 3
				// others, shadow ranges get 0–1, their spots 2–3 and walls 4–5; the other ranges
				// get 6–8, spots 9–11 and arrows 12–14.
				gizmo.GetComponent<Renderer>().sortingOrder = i;
				
				objects_.Add(gizmo);

				// A disabled light gets only its range gizmo.
				if (pointShadow_lights_[i].enabled)
				{
					//Directional relative to Camera.main.transform.position - center
					Vector3 campos = Camera.main.transform.position - pointShadow_lights_[i].transform.position;
					// If the camera is inside the light's range, the no-shadow variants of the
					// spot and wall are used.
					bool isIn = campos.magnitude < pointShadow_lights_[i].range;
					gizmo = GameObject.Instantiate(isIn ? spotNoshadow_spot_ : spotShadow_spot_) as GameObject;
					
					gizmo.transform.position = pointShadow_lights_[i].transform.position;
					gizmo.transform.localScale = Vector3.one * pointShadow_lights_[i].range * 2;
					gizmo.transform.parent = GameManager.Instance.gameObject.transform;
					gizmo.GetComponent<Renderer>().sortingOrder = i + pointShadow_lights_.Count;
					objects_.Add(gizmo);

					gizmo = GameObject.Instantiate(isIn ? spotNoshadow_wall_ : spotShadow_wall_) as GameObject;
					
					gizmo.transform.position = pointShadow_lights_[i].transform.position;
					gizmo.transform.localScale = Vector3.one * pointShadow_lights_[i].range * 2;
					gizmo.transform.parent = GameManager.Instance.gameObject.transform;
					gizmo.GetComponent<Renderer>().sortingOrder = i + pointShadow_lights_.Count * 2;
					objects_.Add(gizmo);
				}
			}

			for (int i = 0; i < pointNoshadow_lights_.Count; i++)
			{
				if (pointNoshadow_lights_[i].type == LightType.Directional) continue;

				GameObject gizmo = GameObject.Instantiate(spotRange_) as GameObject;

				gizmo.transform.position = pointNoshadow_lights_[i].transform.position;
				gizmo.transform.localScale = Vector3.one * pointNoshadow_lights_[i].range * 2;
				gizmo.transform.parent = GameManager.Instance.gameObject.transform;
				gizmo.GetComponent<Renderer>().sortingOrder = i + pointShadow_lights_.Count * 3;
				objects_.Add(gizmo);


				// Unlike shadow casters, these lights get an arrow instead of a wall.
				if (pointNoshadow_lights_[i].enabled)
				{
					//Directional relative to Camera.main.transform.position - center
					Vector3 campos = Camera.main.transform.position - pointNoshadow_lights_[i].transform.position;
					bool isIn = campos.magnitude < pointNoshadow_lights_[i].range;
					gizmo = GameObject.Instantiate(isIn ? spotNoshadow_spot_ : spotShadow_spot_) as GameObject;
					
					gizmo.transform.position = pointNoshadow_lights_[i].transform.position;
					gizmo.transform.localScale = Vector3.one * pointNoshadow_lights_[i].range * 2;
					gizmo.transform.parent = GameManager.Instance.gameObject.transform;
					gizmo.GetComponent<Renderer>().sortingOrder = i + pointNoshadow_lights_.Count + pointShadow_lights_.Count * 3;
					objects_.Add(gizmo);

					// The same choice as the spot's: inside the range the no-shadow arrow.
					gizmo = GameObject.Instantiate(isIn ? spotNoshadow_arrow_ : spotShadow_arrow_) as GameObject;
					
					gizmo.transform.position = pointNoshadow_lights_[i].transform.position;
					gizmo.transform.localScale = Vector3.one * pointNoshadow_lights_[i].range * 2;
					gizmo.transform.parent = GameManager.Instance.gameObject.transform;
					gizmo.GetComponent<Renderer>().sortingOrder = i + pointNoshadow_lights_.Count * 2 + pointShadow_lights_.Count * 3;
					objects_.Add(gizmo);
				}


			}
			// Emptied here so the next rebuild does not add the same lights twice.
			pointShadow_lights_.Clear();
			pointNoshadow_lights_.Clear();
			lastCameraPosition_ = Camera.main.transform.position;
			// Recorded after the rebuild, so the next timed rebuild comes updateFrequency_ seconds
			// from this point.
			updateTime_ = UnityEngine.Time.realtimeSinceStartup;
		}
	}
}
