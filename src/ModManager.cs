/*
 * Holds the registry of loaded mods and passes game events on to them. LoadMods must run first: it
 * scans each subfolder of the Mods directory in sorted order, builds a Mod through
 * Mod.LoadFromFolder and registers it under its ModInfo name. Later lookups, the duplicate-name
 * check and the event methods all rely on that registry. The event methods call each mod's IModApi
 * instance in registry order, skip mods without one, and log any exception so later mods still
 * run. LoadItemIcons is a coroutine that gathers PNG textures from mods and adds them to the item
 * icon atlas over several frames.
 */
using System.IO;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Xml.Xsl;

// Manages the loading of mods and forwards game events to them
public static class ModManager
{
    /// <summary>
    /// On macOS players the Mods folder is looked up two directories above dataPath; on other
    /// platforms it sits directly under dataPath.
    /// </summary>
    private static readonly string modsFolderPath = Application.platform == RuntimePlatform.OSXPlayer ? Application.dataPath + "/../../Mods" : Application.dataPath + "/Mods";
    /// <summary>
    /// Mods are keyed by their ModInfo name; name lookups go through dict, and ordered walks use
    /// list with Count.
    /// </summary>
    private static DictionaryList<string, Mod> mods = new DictionaryList<string, Mod>();

    public static void LoadMods()
    {
        // Check the mods folder exists
        if (Directory.Exists(modsFolderPath))
        {
            // Load mod from each subdirectory
            Log.Out("Loading Mods:");

            var modsFolders = Directory.GetDirectories(modsFolderPath);
            // Sorting fixes the load order. That order decides the order of event calls and which
            // folder wins when two folders declare the same name.
            Array.Sort(modsFolders);
            foreach (var modFolderPath in modsFolders)
            {
                Log.Out("  Loading Mod from Folder: " + Path.GetFileName(modFolderPath));
                // An exception while loading one folder is logged, and the loop moves on to the
                // next folder.
                try
                {
                    var mod = Mod.LoadFromFolder(modFolderPath);
                    if (mod != null)
                    {
                        mods.Add(mod.ModInfo.Name.Value, mod);
                    }
                }
                catch (Exception e)
                {
                    Log.Error("   Mod could not be loaded due to an exception, folder: " + Path.GetFileName(modFolderPath));
                    Log.Exception(e);
                }
            }

            Log.Out("Finished Loading Mods");
        }
        else
        {
            Log.Out("No Mods directory exists so no mods will be loaded.");
        }
    }

    public static bool ModLoaded(string _modName)
    {
        return mods.dict.ContainsKey(_modName);
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing.
    /// </summary>
    public static Mod GetMod(string _modName)
    {
        if (ModLoaded(_modName))
        {
            return mods.dict[_modName];
        }
        return null;
    }

    public static List<Mod> GetLoadedMods()
    {
        return mods.list;
    }

    public static List<System.Reflection.Assembly> GetLoadedAssemblies()
    {
        List<System.Reflection.Assembly> assemblies = new List<System.Reflection.Assembly>();

        // Mods without a dll have a null Assembly and are left out, so the result can be shorter
        // than the number of loaded mods.
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.Assembly != null)
                assemblies.Add(mod.Assembly);
        }

        return assemblies;
    }

    /// <summary>
    /// Each yield return null hands control back for a frame. If the atlas object or its
    /// DynamicUIAtlas component is missing, the coroutine ends before touching anything, and
    /// Compress is not called. Otherwise Compress runs at the end even when no textures were
    /// collected.
    /// </summary>
    public static IEnumerator LoadItemIcons()
    {
        Stopwatch totalWatch = new Stopwatch();
        totalWatch.Start();

        // GameObject.Find only sees active objects, so an inactive atlas object also leads to this
        // warning.
        GameObject go = GameObject.Find("ItemIconAtlas");
        if(go==null)
        {
            Log.Warning("LoadItemIcons can't find ItemIconAtlas gameobject!");
            yield break;
        }

        DynamicUIAtlas atlas = go.GetComponent<DynamicUIAtlas>();
        if(atlas==null)
        {
            Log.Warning("LoadItemIcons can't get DynamicUIAtlas component!");
            yield break;
        }

        yield return null;
        // The atlas is reset before any mod textures are collected, with a frame yielded on each
        // side of the reset.
        atlas.ResetAtlas();
        yield return null;

        var texture2Ds = new Dictionary<string, Texture2D>();
        // Measures the work done in the current frame's slice of file loading.
        var sliceWatch = new MicroStopwatch(true);
        for (var m = 0; m < ModManager.mods.Count; m++)
        {
            var mod = ModManager.mods.list[m];
            string path = mod.Path + "/Resources/Textures";
            if (Directory.Exists(path))
            {
                string[] files = null;
                try
                {
                    // If listing the folder throws, the error is logged and only this mod's
                    // textures are skipped.
                    files = Directory.GetFiles(path);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
                if (files != null)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        String file = files[i];

                        try
                        {
                            // Only files ending in .png, in any letter case, are read. Other files
                            // are passed over but still count toward the time slice.
                            if (file.ToLower().EndsWith(".png"))
                            {
                                // LoadImage resizes the texture to the decoded image, so the 1x1
                                // starting size does not matter. A false result means the bytes
                                // could not be decoded, and the texture is destroyed rather than
                                // left alive.
                                var texture2D = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                                if (texture2D.LoadImage(File.ReadAllBytes(file)))
                                {
                                    try
                                    {
                                        // Keys are bare file names, so a second mod shipping, for
                                        // example, icon.png makes Add throw. The new texture is
                                        // then destroyed and the rethrown exception is logged as a
                                        // skipped texture, so the first mod's icon is kept.
                                        texture2Ds.Add(Path.GetFileNameWithoutExtension(file), texture2D);
                                    }
                                    catch
                                    {
                                        UnityEngine.Object.Destroy(texture2D);
                                        throw;
                                    }
                                }
                                else
                                {
                                    UnityEngine.Object.Destroy(texture2D);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Cannot load texture " + file + ". Skipping. Ex: ");
                            Log.Exception(ex);
                        }

                        // Once the slice passes 90 ms, the coroutine yields a frame and restarts
                        // the timer. For example, 300 ms of decoding is spread over several frames
                        // instead of stalling one.
                        if (sliceWatch.ElapsedMilliseconds > 90)
                        {
                            yield return null;
                            sliceWatch.ResetAndRestart();
                        }
                    }
                }
            }
        }
        yield return null;
        if (texture2Ds.Count > 0)
        {
            try
            {
                // A failure here is logged, and the source textures below are still destroyed.
                atlas.LoadAdditionalSprites(texture2Ds);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            yield return null;
            // Discard source textures when done.
            try
            {
                // Destroy runs for every collected texture, whether or not LoadAdditionalSprites
                // succeeded.
                foreach(var textureEntry in texture2Ds.Values)
                {
                    UnityEngine.Object.Destroy(textureEntry);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            totalWatch.Stop();
            // The total time is wall-clock time from the start of the coroutine, so it includes
            // the frames spent yielded.
            Log.Out("Adding additional sprites: {0} - {1} ms.", texture2Ds.Count, totalWatch.ElapsedMilliseconds);
            yield return null;
        }
        atlas.Compress();
    }

    /// <summary>
    /// Errors are logged under the mod's ModInfo name, which every registered mod has because
    /// LoadFromFolder rejects empty names.
    /// </summary>
    public static void GameAwake()
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.GameAwake();
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void GameStartDone()
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.GameStartDone();
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    /// <summary>
    /// Runs on every call for every mod, so a mod that throws each time logs an error on each call
    /// and is never disabled.
    /// </summary>
    public static void GameUpdate()
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.GameUpdate();
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void GameShutdown()
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.GameShutdown();
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void SavePlayerData(ClientInfo _cInfo, PlayerDataFile _playerDataFile)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.SavePlayerData(_cInfo, _playerDataFile);
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void PlayerLogin(ClientInfo _cInfo, string _compatibilityVersion)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.PlayerLogin(_cInfo, _compatibilityVersion);
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void PlayerSpawning(ClientInfo _cInfo, int _chunkViewDim, PlayerProfile _playerProfile)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.PlayerSpawning(_cInfo, _chunkViewDim, _playerProfile);
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void PlayerSpawnedInWorld(ClientInfo _cInfo, RespawnType _respawnReason, Vector3i _pos)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.PlayerSpawnedInWorld(_cInfo, _respawnReason, _pos);
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    public static void PlayerDisconnected(ClientInfo _cInfo, bool _bShutdown)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.PlayerDisconnected(_cInfo, _bShutdown);
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

    /// <summary>
    /// Returns the name of the first mod whose handler returns false, and mods after it are not
    /// called for that message. Null means every mod returned true, threw, or had no API instance.
    /// A handler that throws is logged and treated as if it had returned true.
    /// </summary>
    public static String ChatMessage(ClientInfo _cInfo, EnumGameMessages _type, String _msg, String _mainName, bool _localizeMain, String _secondaryName, bool _localizeSecondary)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    if (!mod.ApiInstance.ChatMessage(_cInfo, _type, _msg, _mainName, _localizeMain, _secondaryName, _localizeSecondary))
                        return mod.ModInfo.Name.Value;
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
        return null;
    }

    public static void CalcChunkColorsDone(Chunk _chunk)
    {
        for (int i = 0; i < mods.Count; i++)
        {
            Mod mod = mods.list[i];
            if (mod.ApiInstance != null)
            {
                try
                {
                    mod.ApiInstance.CalcChunkColorsDone(_chunk);
                }
                catch (Exception e)
                {
                    Log.Error("Mod '" + mod.ModInfo.Name.Value + "' could not be run due to an exception:");
                    Log.Exception(e);
                }
            }
        }
    }

}
