using System.Collections.Generic;
using System.Xml;

namespace ModInfo
{
    /// <summary>
    /// Reads ModInfo.xml files: each ModInfo element holds Name, Description, Author, Version and
    /// Website elements with a value attribute; the game reads Name and Version.
    /// </summary>
    public static class ModInfoLoader
    {
        /// <summary>
        /// One entry per ModInfo element of the text. An unreadable file gives none; an element
        /// without a value is skipped; an entry without a Version is dropped when _versionRequired.
        /// What is wrong is logged when _logErrors.
        /// </summary>
        public static List<ModInfo> ParseXml(string _filename, string _content, bool _logErrors, bool _versionRequired)
        {
            List<ModInfo> result = new List<ModInfo>();
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(_content);
            }
            catch (XmlException e)
            {
                Warn(_logErrors, "Failed parsing " + _filename + ": " + e.Message);
                return result;
            }
            foreach (XmlElement element in doc.GetElementsByTagName("ModInfo"))
            {
                ModInfo info = new ModInfo();
                foreach (XmlNode node in element.ChildNodes)
                {
                    XmlElement child = node as XmlElement;
                    if (child == null)
                    {
                        continue;
                    }
                    if (!child.HasAttribute("value"))
                    {
                        Warn(_logErrors, _filename + ": element " + child.Name + " has no value");
                        continue;
                    }
                    ModInfoEntry entry = new ModInfoEntry(child.GetAttribute("value"));
                    switch (child.Name)
                    {
                        case "Name":
                            info.Name = entry;
                            break;
                        case "Version":
                            info.Version = entry;
                            break;
                    }
                }
                if (_versionRequired && info.Version == null)
                {
                    Warn(_logErrors, _filename + ": mod '" + info.Name.Value + "' has no Version");
                    continue;
                }
                result.Add(info);
            }
            return result;
        }

        private static void Warn(bool _log, string _message)
        {
            if (_log)
            {
                Log.Warning(_message);
            }
        }
    }
}
