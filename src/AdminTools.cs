/*
 * Loads the admin file once on construction, if it exists, and then serves all lookups from
 * memory. Each change updates memory first; when its _save flag is true the whole file is rebuilt
 * from memory and written over the old one, so several changes can be made with false and the last
 * one saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The server's admin lists: the permission level of each console command and the whitelisted
/// players. They are kept in an XML file, read when created and written when a change asks for it.
/// </summary>
public class AdminTools
{
    private readonly string filePath;
    /// <summary>
    /// Command names match regardless of case, so "Kick" and "kick" share one entry.
    /// </summary>
    private readonly Dictionary<string, int> commandPermissions = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
    private readonly List<AdminToolsClientInfo> whitelist = new List<AdminToolsClientInfo>();

    /// <summary>
    /// A missing file leaves both lists empty, and no file is written until a change asks to save.
    /// </summary>
    public AdminTools(string _filePath)
    {
        this.filePath = _filePath;
        if (File.Exists(_filePath))
        {
            this.Load();
        }
    }

    /// <summary>
    /// True as soon as any one name has a level; an empty array gives false.
    /// </summary>
    public bool IsPermissionDefinedForCommand(string[] _commands)
    {
        foreach (string command in _commands)
        {
            if (this.commandPermissions.ContainsKey(command))
            {
                return true;
            }
        }
        return false;
    }

    public void AddCommandPermission(string _command, int _permissionLevel, bool _save)
    {
        // Replaces any level already set for that name.
        this.commandPermissions[_command] = _permissionLevel;
        if (_save)
        {
            this.Save();
        }
    }

    public void AddWhitelist(string _steamId, bool _save)
    {
        // A duplicate id is not added again, but the file is still saved when _save asks for it.
        if (!this.whitelist.Exists(_e => _e.SteamID == _steamId))
        {
            this.whitelist.Add(new AdminToolsClientInfo(_steamId));
        }
        if (_save)
        {
            this.Save();
        }
    }

    public void RemoveWhitelist(string _steamId, bool _save)
    {
        this.whitelist.RemoveAll(_e => _e.SteamID == _steamId);
        if (_save)
        {
            this.Save();
        }
    }

    public bool IsWhitelisted(string _steamId)
    {
        return this.whitelist.Exists(_e => _e.SteamID == _steamId);
    }

    /// <summary>
    /// Hands out the live list, so a caller's changes alter the whitelist itself.
    /// </summary>
    public List<AdminToolsClientInfo> GetWhitelisted()
    {
        return this.whitelist;
    }

    private void Load()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(this.filePath);
        foreach (XmlElement permission in doc.GetElementsByTagName("permission"))
        {
            int level;
            // An entry whose level is not a whole number is skipped; a repeated cmd keeps the last
            // level.
            if (int.TryParse(permission.GetAttribute("permission_level"), out level))
            {
                this.commandPermissions[permission.GetAttribute("cmd")] = level;
            }
        }
        foreach (XmlElement player in doc.GetElementsByTagName("whitelisted"))
        {
            // Ids from the file are added without a duplicate check; RemoveWhitelist removes every
            // copy.
            this.whitelist.Add(new AdminToolsClientInfo(player.GetAttribute("steamID")));
        }
    }

    private void Save()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("adminTools"));
        XmlElement permissions = (XmlElement)root.AppendChild(doc.CreateElement("permissions"));
        foreach (KeyValuePair<string, int> permission in this.commandPermissions)
        {
            XmlElement element = (XmlElement)permissions.AppendChild(doc.CreateElement("permission"));
            element.SetAttribute("cmd", permission.Key);
            element.SetAttribute("permission_level", permission.Value.ToString());
        }
        XmlElement whitelisted = (XmlElement)root.AppendChild(doc.CreateElement("whitelist"));
        foreach (AdminToolsClientInfo player in this.whitelist)
        {
            ((XmlElement)whitelisted.AppendChild(doc.CreateElement("whitelisted"))).SetAttribute("steamID", player.SteamID);
        }
        // Creates the file's folder first, in case it does not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(this.filePath));
        doc.Save(this.filePath);
    }
}
