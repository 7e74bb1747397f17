using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player profiles of this machine, in Profiles.sdf in the user's data folder: its first line
/// names the selected profile.
/// </summary>
public class ProfileSDF
{
    /// <summary>The selected profile's name, or empty when there is none.</summary>
    public string GetSelectedProfile()
    {
        string path = Path.Combine(Application.persistentDataPath, "Profiles.sdf");
        return File.Exists(path) ? File.ReadAllLines(path).FirstOrDefault() ?? string.Empty : string.Empty;
    }
}
