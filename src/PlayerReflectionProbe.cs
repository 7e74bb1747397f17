/*
 * Drives the player's reflection probes by script. Start gathers every probe under this object's
 * parent, disables them all if the device cannot render to cubemaps, and applies the saved
 * reflection quality. Update renders the probes RefreshRate times per second and throttles
 * rendering while a downward sphere cast hits below the camera. After each settings change it
 * forces every-frame rendering for a warmup stretch. SetReflectionSettings maps a quality level to
 * refresh rate, clip and shadow distance, culling layers and bounces, and stores preset values in
 * game preferences for the custom level to read back. State is static, so settings apply to the
 * last started instance.
 */
using System;
using System.Collections.Generic;
using LogLibrary;
using UnityEngine;
using UnityEngine.Rendering;

[RequireComponent(typeof (ReflectionProbe))]
public class PlayerReflectionProbe : MonoBehaviour
{
	/// <summary>
	/// Renders per second; the 30 default is replaced by whatever SetReflectionSettings picks.
	/// </summary>
	public int RefreshRate = 30;
	/// <summary>
	/// Id from the last RenderProbe call; -1 marks that settings just changed and forces the warmup
	/// path.
	/// </summary>
	private int renderId = -1;
	public float fWaterDisCheck = 2f;
	private float fWaterCheckInterval = 1.25f;
	/// <summary>
	/// Seconds between renders while the water check is positive.
	/// </summary>
	public float updateProbeWhileEyeNearWaterFreq = 3f;

    private const int WATER_CHECK_LAYER_MASK = 16;
    /// <summary>
    /// Number of frames after a settings change during which probes refresh every frame without
    /// time slicing.
    /// </summary>
    private const int WARMUP_FRAME_COUNT = 14;

    /// <summary>
    /// Static so that SetReflectionSettings can act without an instance reference; OnDestroy clears
    /// them.
    /// </summary>
    private static ReflectionProbe[] oldPlayerReflectionProbes;
    private static ReflectionProbe myOldReflectionProbe;
    private static PlayerReflectionProbe me;
	private float nextRenderTimestamp;
	private static bool isDisabled;
	private bool nearWater;
	private float lastWaterCheckTimestamp;
	private float lastRenderTimestamp;
    private static Camera playerEyeCamera;
	/// <summary>
	/// Counts Update frames since the last SetReflectionSettings call, for comparison with
	/// WARMUP_FRAME_COUNT.
	/// </summary>
	private static int framesSinceSettingsChange;

    private static ReflectionProbeRefreshMode playerReflectionProbeClosedUIRefreshMode = ReflectionProbeRefreshMode.ViaScripting;
    /// <summary>
    /// Modes chosen by the last SetReflectionSettings call; Update restores them when warmup ends.
    /// </summary>
    private static ReflectionProbeRefreshMode settledRefreshMode = ReflectionProbeRefreshMode.ViaScripting;
    private static ReflectionProbeTimeSlicingMode settledTimeSlicingMode = ReflectionProbeTimeSlicingMode.IndividualFaces;

    /// <summary>
    /// Update does nothing until a camera has been supplied here.
    /// </summary>
    public static void UpdateCamera(Camera _mainCamera)
    {
        playerEyeCamera = _mainCamera;
    }

    protected void Start()
	{
        // GetComponentsInChildren on the parent includes this object's own probe along with any
        // sibling probes.
        oldPlayerReflectionProbes = base.transform.parent.GetComponentsInChildren<ReflectionProbe>();
        myOldReflectionProbe = GetComponent<ReflectionProbe>();
		if (!SystemInfo.supportsRenderToCubemap)
		{
			for (int i = 0; i < oldPlayerReflectionProbes.Length; i++)
			{
                oldPlayerReflectionProbes[i].enabled = false; ;
                isDisabled = true;
			}
		}
        me = this;
        // Runs after me and the probe are set, because SetReflectionSettings returns early without
        // them.
        SetReflectionSettings(GamePrefs.GetInt(EnumGamePrefs.OptionsReflectionQuality), GamePrefs.GetBool(EnumGamePrefs.OptionsReflectedShadows));
    }

	protected void OnDestroy()
    {
        me = null;
        myOldReflectionProbe = null;
        oldPlayerReflectionProbes = null;
	}

	protected void Update()
	{
		if (myOldReflectionProbe == null || isDisabled || playerEyeCamera == null)
		{
			return;
		}
		float time = Time.time;
		// The cast starts one unit above the camera and reaches fWaterDisCheck downward with a 0.5
		// radius, against WATER_CHECK_LAYER_MASK.
		if (time > lastWaterCheckTimestamp + fWaterCheckInterval)
		{
			nearWater = false;
			Ray ray = new Ray(playerEyeCamera.transform.position + Vector3.up, Vector3.down);
			RaycastHit raycastHit;
			if (Physics.SphereCast(ray, 0.5f, out raycastHit, fWaterDisCheck, WATER_CHECK_LAYER_MASK))
			{
				// Any hit has a finite distance, so a hit sets nearWater.
				nearWater = (raycastHit.distance < float.PositiveInfinity);
			}
		}
		// Renders when not near water or when the near-water interval has elapsed, but only once
		// real time passes nextRenderTimestamp and while this probe is enabled.
		bool flag = !nearWater;
		flag |= (time > lastRenderTimestamp + updateProbeWhileEyeNearWaterFreq);
		flag &= (Time.realtimeSinceStartup > nextRenderTimestamp);
		flag &= myOldReflectionProbe.enabled;
		// Before any render, or for frames 0 to 13 after a change, probes refresh every frame
		// unsliced and a render is forced; at frame 14 the settled modes come back.
		if (renderId == -1 || framesSinceSettingsChange < WARMUP_FRAME_COUNT)
		{
			for (int i = 0; i < oldPlayerReflectionProbes.Length; i++)
			{
                oldPlayerReflectionProbes[i].refreshMode = ReflectionProbeRefreshMode.EveryFrame;
                oldPlayerReflectionProbes[i].timeSlicingMode = ReflectionProbeTimeSlicingMode.NoTimeSlicing;
            }
			flag = true;
		}
		else if (framesSinceSettingsChange == WARMUP_FRAME_COUNT)
		{
			for (int j = 0; j < oldPlayerReflectionProbes.Length; j++)
			{
                oldPlayerReflectionProbes[j].refreshMode = settledRefreshMode;
                oldPlayerReflectionProbes[j].timeSlicingMode = settledTimeSlicingMode;
            }
		}
		framesSinceSettingsChange++;
		if (flag)
		{
			for (int k = 0; k < oldPlayerReflectionProbes.Length; k++)
			{
				// renderId keeps only the last probe's id; it is only compared with -1.
				renderId = oldPlayerReflectionProbes[k].RenderProbe();
			}
			lastRenderTimestamp = Time.time;
			// 1000 / RefreshRate * 0.001 is 1 / RefreshRate seconds, e.g. 5 gives 0.2 s of real
			// time; a RefreshRate of 0 gives infinity, after which only the warmup path renders.
			nextRenderTimestamp = Time.realtimeSinceStartup + 1000f / (float)RefreshRate * 0.001f;
		}
	}

    /// <summary>
    /// Returns early without an active instance or cubemap support; otherwise it resets renderId
    /// and the frame counter so that Update warms up again.
    /// </summary>
    public static void SetReflectionSettings(int qualityLevel, bool bReflectedShadows)
    {
        if (myOldReflectionProbe == null || me == null || !SystemInfo.supportsRenderToCubemap)
        {
            return;
        }
        me.renderId = -1;
        framesSinceSettingsChange = 0;
        myOldReflectionProbe.timeSlicingMode = ReflectionProbeTimeSlicingMode.IndividualFaces;
        playerReflectionProbeClosedUIRefreshMode = ReflectionProbeRefreshMode.ViaScripting;
        myOldReflectionProbe.refreshMode = playerReflectionProbeClosedUIRefreshMode;
        RenderSettings.reflectionBounces = 1;
        // Level 0 disables every probe and zeroes _GlobalReflectionFactor, then returns before the
        // switch.
        isDisabled = (qualityLevel == 0);

        for (int i = 0; i < oldPlayerReflectionProbes.Length; i++)
        {
            oldPlayerReflectionProbes[i].enabled = !isDisabled;
        }
        Shader.SetGlobalFloat("_GlobalReflectionFactor", qualityLevel == 0 ? 0f : 1f);
        if (isDisabled)
        {
            return;
        }
        switch (qualityLevel)
        {
        case 0: 
            {
                me.RefreshRate = 1;
                break;
            }
        // Levels 1 to 3 are presets that raise refresh rate, far clip, shadow distance (0 when
        // reflected shadows are off) and culled layers; each writes its values back to
        // preferences.
        case 1: 
            me.RefreshRate = 2;
            myOldReflectionProbe.farClipPlane = 20f;
            myOldReflectionProbe.shadowDistance = (float)(!bReflectedShadows ? 0 : 6);
            string[] cLayers1 = new string[]
            {
                "Default",
                "Ignore Raycast",
                "TransparentFX"
            };
            myOldReflectionProbe.cullingMask = LayerMask.GetMask(cLayers1);
            // The stored list is space-joined with a leading space, e.g. " Default Ignore Raycast
            // TransparentFX".
            string listString = string.Empty;
            for (int z = 0; z < cLayers1.Length; z++)
            {
                listString += " ";
                listString += cLayers1[z];
            }
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionBounces, RenderSettings.reflectionBounces);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionCullList, listString);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionFarClip, myOldReflectionProbe.farClipPlane);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionShadowDistance, myOldReflectionProbe.shadowDistance);
            break;
        case 2: 
            me.RefreshRate = 5;
            myOldReflectionProbe.farClipPlane = 45f;
            myOldReflectionProbe.shadowDistance = (float)(!bReflectedShadows ? 0 : 8);
            string[] cLayers2 = new string[]
            {
                "Default",
                "Terrain",
                "Ignore Raycast",
                "TransparentFX"
            };
            myOldReflectionProbe.cullingMask = LayerMask.GetMask(cLayers2);
            string listString2 = string.Empty;
            for (int z2 = 0; z2 < cLayers2.Length; z2++)
            {
                listString2 += " ";
                listString2 += cLayers2[z2];
            }
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionBounces, RenderSettings.reflectionBounces);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionCullList, listString2);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionFarClip, myOldReflectionProbe.farClipPlane);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionShadowDistance, myOldReflectionProbe.shadowDistance);
            break;
        case 3: 
            me.RefreshRate = 8;
            myOldReflectionProbe.farClipPlane = 75f;
            myOldReflectionProbe.shadowDistance = (float)(!bReflectedShadows ? 0 : 10);
            // Only level 3 uses two reflection bounces; the other presets keep the 1 set above.
            RenderSettings.reflectionBounces = 2;
            string[] cLayers3 = new string[]
            {
                "Default",
                "Water",
                "Terrain",
                "Ignore Raycast",
                "TransparentFX"
            };
            myOldReflectionProbe.cullingMask = LayerMask.GetMask(cLayers3);
            string listString3 = string.Empty;
            for (int z3 = 0; z3 < cLayers3.Length; z3++)
            {
                listString3 += " ";
                listString3 += cLayers3[z3];
            }
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionBounces, RenderSettings.reflectionBounces);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionCullList, listString3);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionFarClip, myOldReflectionProbe.farClipPlane);
            GamePrefs.Set(EnumGamePrefs.OptionsReflectionShadowDistance, myOldReflectionProbe.shadowDistance);
            break;
        case 4: 
        // Level 4 and any other value read every setting from preferences, compared
        // case-insensitively; an unmatched mode string leaves the mode set at the top of this
        // method.
        default:
            string refreshMode = GamePrefs.GetString(EnumGamePrefs.OptionsReflectionTimeSlicingMode);
            if (refreshMode.ToLower().Equals("AllFacesAtOnce".ToLower()))
            {
                myOldReflectionProbe.timeSlicingMode = ReflectionProbeTimeSlicingMode.AllFacesAtOnce;
            }
            else if (refreshMode.ToLower().Equals("IndividualFaces".ToLower()))
            {
                myOldReflectionProbe.timeSlicingMode = ReflectionProbeTimeSlicingMode.IndividualFaces;
            }
            else if (refreshMode.ToLower().Equals("NoTimeSlicing".ToLower()))
            {
                myOldReflectionProbe.timeSlicingMode = ReflectionProbeTimeSlicingMode.NoTimeSlicing;
            }
            refreshMode = GamePrefs.GetString(EnumGamePrefs.OptionsReflectionRefreshMode);
            if (refreshMode.ToLower().Equals("OnAwake".ToLower()))
            {
                myOldReflectionProbe.refreshMode = ReflectionProbeRefreshMode.OnAwake;
            }
            else if (refreshMode.ToLower().Equals("EveryFrame".ToLower()))
            {
                myOldReflectionProbe.refreshMode = ReflectionProbeRefreshMode.EveryFrame;
            }
            else if (refreshMode.ToLower().Equals("ViaScripting".ToLower()))
            {
                // "ViaScripting" maps to the closed-UI mode field, which this method has just set
                // to ViaScripting.
                myOldReflectionProbe.refreshMode = playerReflectionProbeClosedUIRefreshMode;
            }
            
            me.RefreshRate = GamePrefs.GetInt(EnumGamePrefs.OptionsReflectionRefreshRate);
            string cullMask = GamePrefs.GetString(EnumGamePrefs.OptionsReflectionCullList);
            char[] chars = { ' ' };
            // Layer names can contain spaces, so SplitLayerNames rejoins words into known layer
            // names.
            string[] list = SplitLayerNames(cullMask, chars);
            myOldReflectionProbe.cullingMask = LayerMask.GetMask(list);
            myOldReflectionProbe.farClipPlane = GamePrefs.GetFloat(EnumGamePrefs.OptionsReflectionFarClip);
            myOldReflectionProbe.shadowDistance = GamePrefs.GetFloat(EnumGamePrefs.OptionsReflectionShadowDistance);
            RenderSettings.reflectionBounces = GamePrefs.GetInt(EnumGamePrefs.OptionsReflectionBounces);
            break;
        }
        // Recorded so that Update can restore these modes after warmup.
        settledRefreshMode = myOldReflectionProbe.refreshMode;
        settledTimeSlicingMode = myOldReflectionProbe.timeSlicingMode;
    }

    /// <summary>
    /// A greedy split: at each word it tries the longest join of the following words that
    /// NameToLayer knows, down to two words, and otherwise keeps the single word. For "Default
    /// Ignore Raycast", "Default" stays alone, and at "Ignore" the join "Ignore Raycast" is a
    /// layer, so both words are consumed.
    /// </summary>
    private static string[] SplitLayerNames(string joined, char[] separators)
    {
        string[] words = joined.Split(separators);
        List<string> names = new List<string>();
        int i = 0;
        while (i < words.Length)
        {
            int end = i;
            string name = words[i];
            for (int k = words.Length - 1; k > i; k--)
            {
                string candidate = string.Join(" ", words, i, k - i + 1);
                if (LayerMask.NameToLayer(candidate) != -1)
                {
                    end = k;
                    name = candidate;
                    break;
                }
            }
            names.Add(name);
            i = end + 1;
        }
        return names.ToArray();
    }
}
