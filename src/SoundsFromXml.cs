/*
 * Fills Audio.Manager.audioData from XML. CreateSounds checks that the root has child nodes,
 * resets the manager and calls processMainSounds with no current sound. processMainSounds creates
 * a sound for each SoundDataNode at any depth and recurses into it, so clip and noise elements
 * fill the nearest enclosing SoundDataNode. Errors are logged and return false.
 */
using System;
using System.Xml;

public partial class SoundsFromXml
{
	public static bool CreateSounds(XmlFile xmlFile)
	{
		try
		{
			XmlElement documentElement = xmlFile.XmlDoc.DocumentElement;
			if (documentElement.ChildNodes.Count < 1)
			{
				throw new Exception("No sounds in XML file!");
			}
			// Reset runs only after the empty check, so a file with no nodes leaves the earlier
			// sounds in place.
			Audio.Manager.Reset();
			SoundsFromXml.processMainSounds(null, documentElement);
		}
		catch (Exception ex)
		{
			Log.Error("Loading XML: " + xmlFile.Filename + " -> " + ex.Message + ".");
			Log.Error("Stack Trace:");
			Log.Error(ex.StackTrace);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads each &lt;SoundDataNode name&gt; into Audio.Manager.audioData, with its &lt;AudioClip
	/// ClipName&gt; and &lt;Noise range&gt; children filling the sound it belongs to.
	/// </summary>
	private static void processMainSounds(Audio.XmlData _sound, XmlElement _element)
	{
		foreach (XmlNode node in _element.ChildNodes)
		{
			XmlElement child = node as XmlElement;
			if (child == null)
			{
				continue;
			}
			if (child.Name == "SoundDataNode")
			{
				Audio.XmlData sound = new Audio.XmlData();
				// A repeated name replaces the earlier sound. A missing name is stored under the
				// empty string key.
				Audio.Manager.audioData[child.GetAttribute("name")] = sound;
				// Only SoundDataNode is recursed into; elements of other names are not searched.
				SoundsFromXml.processMainSounds(sound, child);
			}
			else if (child.Name == "AudioClip" && _sound != null)
			{
				_sound.clips.Add(child.GetAttribute("ClipName"));
			}
			else if (child.Name == "Noise" && _sound != null)
			{
				// Noise elements outside any SoundDataNode are ignored. A second Noise element
				// replaces the first.
				_sound.noiseData = new Audio.NoiseData();
				_sound.noiseData.range = Utils.ParseFloat(child.GetAttribute("range"));
			}
		}
	}
}
