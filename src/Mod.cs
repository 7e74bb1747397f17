/*
 * Builds a Mod from one folder: LoadFromFolder checks the folder's ModInfo.xml, rejects names
 * already registered with ModManager, fills the private-set properties, and then calls
 * LoadAssembly to load the folder's dlls and create an instance of any concrete IModApi type
 * found. A null result means the folder was rejected and the reason has been logged.
 * ModManager.LoadMods registers non-null results under their ModInfo name, and the duplicate-name
 * check reads that registry, so a folder processed earlier wins a name clash.
 */
using System.IO;
using UnityEngine;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Xml.Xsl;
using ModInfo;

// Represents a single loaded mod
public class Mod
{
    private string path;
    private string folderName;
    private ModInfo.ModInfo modInfo;
    private Assembly assembly;
    private IModApi api;

    public Mod() { }

    public string Path { get { return path; } private set { path = value; } }
    public string FolderName { get { return folderName; } private set { folderName = value; } }
    public ModInfo.ModInfo ModInfo { get { return modInfo; } private set { modInfo = value; } }
    public Assembly Assembly { get { return assembly; } private set { assembly = value; } }
    public IModApi ApiInstance { get { return api; } private set { api = value; } }

    /// <summary>
    /// Returns false only when a dll fails to load, its types cannot be listed, or the API type
    /// cannot be instantiated. That stops the remaining dlls and makes LoadFromFolder drop the
    /// whole mod. A folder with no dll still counts as success and leaves Assembly and ApiInstance
    /// null, so ModManager skips the mod for events and assembly lists.
    /// </summary>
    private bool LoadAssembly()
    {
        string[] files = Directory.GetFiles(Path, "*.dll");
        if (files.Length == 0)
        {
            Log.Warning("    No dll found! NArcane modlet, you should update this to the new format.");
            return true;
        }
        foreach (string file in files)
        {
            try
            {
                Assembly loaded = Assembly.LoadFrom(file);
                Type apiType = Array.Find(loaded.GetTypes(), _t => typeof(IModApi).IsAssignableFrom(_t) && !_t.IsAbstract && !_t.IsInterface);
                // Assembly keeps the first dll loaded until a later one holds an API type. For
                // example, with a.dll (no API type) then b.dll (API type), Assembly ends as b. If
                // more than one dll holds an API type, the last one processed sets both Assembly
                // and ApiInstance.
                if (Assembly == null || apiType != null)
                    Assembly = loaded;
                if (apiType != null)
                    ApiInstance = (IModApi)Activator.CreateInstance(apiType);
            }
            catch (Exception e)
            {
                Log.Error("    Failed loading DLL " + file);
                Log.Exception(e);
                return false;
            }
        }
        return true;
    }

    public static Mod LoadFromFolder(string _path)
    {
        string xmlPath = _path + "/ModInfo.xml";

        // Check ModInfo.xml exists
        string folderName = System.IO.Path.GetFileName(_path);
        if (!File.Exists(xmlPath))
        {
            Log.Warning("    Mod in folder '" + folderName + "' is missing a 'ModInfo.xml' so will not be loaded.");
            return null;
        }

        // Load
        List<ModInfo.ModInfo> modInfos = ModInfoLoader.ParseXml(xmlPath, File.ReadAllText(xmlPath), true, false);
        // Exactly one entry is accepted; zero entries and several entries both reject the folder.
        if (modInfos.Count != 1)
        {
            Log.Warning("    Mod in folder '" + folderName + "' defines " + modInfos.Count + " Mods in ModInfo.xml, and is not a valid mod.");
            return null;
        }
        ModInfo.ModInfo modInfo = modInfos[0];
        if (string.IsNullOrEmpty(modInfo.Name.Value))
        {
            Log.Warning("    Mod in folder '" + folderName + "' has no valid 'Name' included in the ModInfo.xml file so will not be loaded.");
            return null;
        }

        // Make sure this mod doesn't already exist with another folder name
        if (ModManager.ModLoaded(modInfo.Name.Value))
        {
            Log.Warning("    Mod in folder '" + folderName + "' is being ignored because the 'ModInfo.xml' indicates its name (" + modInfo.Name.Value + ") is already loaded.");
            return null;
        }

        // Initialize values
        var mod = new Mod();

        mod.Path = _path;
        mod.FolderName = folderName;
        mod.ModInfo = modInfo;

        // A false result from LoadAssembly discards the mod, so none of its dlls count as loaded,
        // even those that succeeded before the failing one.
        if (!mod.LoadAssembly())
        {
            return null;
        }

        // A null Version is logged as unspecified instead of failing the load.
        Log.Out("  Loaded Mod '" + mod.ModInfo.Name.Value + "' Version: " + (mod.ModInfo.Version != null ? mod.ModInfo.Version.Value : "unspecified"));

        return mod;
    }


}
