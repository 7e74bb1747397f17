/*
 * Caches the XUi XML files and the nodes and styles parsed from them, and holds helpers for
 * building views and controllers. Load routes each file by its root element name into one of four
 * file slots, clearing and refilling the matching cache. HasData reports whether all four slots
 * are filled, and ClearData empties everything. parseAttributeExpressions rewrites attribute
 * values in place by evaluating embedded NCalc expressions against a parameter dictionary, and
 * logForNode with appendNodePath reports problems with the node's path. XUiUpdateHandler keeps a
 * list of XUi instances and passes the frame's delta time to each.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Xml;
using NCalc;
using UnityEngine;

/// <summary>
/// Utility class for creating Unity UI controls from XML.
/// </summary>
public partial class XUiFromXml
{
    /// <summary>
    /// The cached Window Group nodes.
    /// </summary>
    static Dictionary<string, XmlNode> windowGroupNodes = new Dictionary<string, XmlNode>();

    /// <summary>
    /// The cached View nodes.
    /// </summary>
    static Dictionary<string, XmlNode> viewNodes = new Dictionary<string, XmlNode>();

    /// <summary>
    /// The cached style data.
    /// </summary>
    static Dictionary<string, StyleData> styles = new Dictionary<string, StyleData>();

    /// <summary>
    /// The current XML files being parsed.
    /// </summary>
    static XmlFile stylesFile = null, windowsFile = null, controllersFile = null, templatesFile = null;

    /// <summary>
    /// Set to Verbose, parseAttributeExpressions logs a warning each time an expression falls back
    /// to its default text.
    /// </summary>
    private static DebugLevel debugLevel = DebugLevel.Off;

    /// <summary>
    /// Reset all cached items in the class.
    /// </summary>
    public static void ClearData()
    {
        // Emptying the file slots makes HasData false until all four kinds are loaded again.
        stylesFile = null;
        windowsFile = null;
        controllersFile = null;
        templatesFile = null;
        windowGroupNodes.Clear();
        viewNodes.Clear();
        styles.Clear();
    }

    /// <summary>
    /// True if the XML files were loaded sucessfully and the UI can be constructed
    /// </summary>
    /// <returns>True or false depending on the loaded state of thi system</returns>
    public static bool HasData()
    {
        return stylesFile != null && windowsFile != null && controllersFile != null && templatesFile != null;
    }

    /// <summary>
    /// Load and cache the specified xml config file.
    /// </summary>
    /// <param name="_xmlFile">The xml file to be processed.</param>
    public static void Load(XmlFile _xmlFile)
    {

        // Skip Loading Values for Dedicated Servers
        if ( GameManager.IsDedicatedServer )
        {
            // Dedicated servers cache nothing, so HasData stays false there.
            return;
        }

        if ( XUi.Stopwatch == null )
        {
            XUi.Stopwatch = new MicroStopwatch();
        }
        // The shared stopwatch is reset and started only when it is not running, so a running one
        // keeps timing across several Load calls.
        if ( !XUi.Stopwatch.IsRunning )
        {
            XUi.Stopwatch.Reset();
            XUi.Stopwatch.Start();
        }


        XmlElement documentElement = _xmlFile.XmlDoc.DocumentElement;
        // An empty root throws out of Load, which does not catch it.
        if (documentElement.ChildNodes.Count == 0)
        {
            throw new System.Exception("Document element has no children");
        }

        // The styles file is only stored, not parsed here. Each other kind clears its cache just
        // before its parse refills it, and a root with any other name is ignored.
        switch (documentElement.Name) {
            case "styles":
                stylesFile = _xmlFile;
                break;
            case "windows":
                windowsFile = _xmlFile;
                windowGroupNodes.Clear();
                parseWindowsFile(windowsFile);
                break;
            case "templates":
                templatesFile = _xmlFile;
                // The style table is cleared before parseTemplatesFile runs; StyleData adds to it
                // with Dictionary.Add, which throws on a key already present.
                styles.Clear();
                parseTemplatesFile(templatesFile);
                break;
            case "controllers":
                controllersFile = _xmlFile;
                viewNodes.Clear();
                parseControllersFile(controllersFile);
                break;
        }
    }

    private static XUiView parseViewNode(XmlNode _node, XUiWindowGroup _windowGroup, XUiController _parent = null, string _viewName = "", DictionaryList<string, object> _parameters = null)
    {
        // Only forwards, passing the parent and window group in the other order, the one
        // parseViewElement takes.
        return parseViewElement(_node, _parent, _windowGroup, _viewName, _parameters);
    }

    private static void parseAttributeExpressions(XmlNode _node, DictionaryList<string, object> _parameters)
    {
        // Each attribute value is expanded span by span: the text from the opening marker through
        // the closing marker is replaced by the evaluated expression.
        for (int i = 0; i < _node.Attributes.Count; i++)
        {
            XmlAttribute attribute = _node.Attributes[i];
            string value = attribute.Value;
            int start;
            // After each replacement the search starts again at the beginning of the updated
            // value, so a result that contains the opening marker is expanded again.
            while ((start = value.IndexOf(A.US.ZZ(300533))) >= 0)
            {
                int end = value.IndexOf(A.US.ZZ(293702), start);
                int separator = value.IndexOf(A.US.ZZ(293705), start);
                // length covers the whole span with both markers: with start 4 and end 12 it is 9
                // characters.
                int length = end - start + 1;
                // Without a closing marker the error is logged, the rest of this attribute is left
                // unchanged, and the next attribute is still processed.
                if (end < 0)
                {
                    logForNode(LogType.Error, _node, A.US.ZZ(300227) + attribute.Name + A.US.ZZ(214381) + value);
                    break;
                }

                string expressionText;
                string defaultValue;
                // A separator counts only when it lies inside this span. The expression text
                // starts two characters after start, and the text between the separator and the
                // closing marker is the default.
                if (separator > 0 && separator < end)
                {
                    expressionText = value.Substring(start + 2, separator - (start + 2));
                    defaultValue = value.Substring(separator + 1, end - (separator + 1));
                }
                else
                {
                    expressionText = value.Substring(start + 2, end - (start + 2));
                    defaultValue = null;
                }

                Expression expression = new Expression(expressionText, EvaluateOptions.IgnoreCase);
                // Expression parameters resolve from the caller's dictionary, and IgnoreCase lets
                // names match regardless of case.
                expression.Parameters = _parameters.dict;
                string result;
                try
                {
                    object evaluated = expression.Evaluate();
                    // Numeric results are written culture-invariant, so the decimal separator does
                    // not depend on the system locale. A null result fails at GetType and lands in
                    // the general catch.
                    if (evaluated.GetType() == typeof(decimal))
                    {
                        result = Extensions.ToCultureInvariantString((decimal)evaluated, A.US.ZZ(300332));
                    }
                    else if (evaluated.GetType() == typeof(float))
                    {
                        result = Extensions.ToCultureInvariantString((float)evaluated);
                    }
                    else if (evaluated.GetType() == typeof(double))
                    {
                        result = Extensions.ToCultureInvariantString((double)evaluated);
                    }
                    else
                    {
                        result = evaluated.ToString();
                    }
                }
                catch (ArgumentException e)
                {
                    // An ArgumentException falls back to the default text when one was given, with
                    // a warning only at Verbose level. Without a default it logs an error and
                    // substitutes an empty string.
                    if (defaultValue == null)
                    {
                        logForNode(LogType.Error, _node, A.US.ZZ(300353) + e.ParamName + A.US.ZZ(300404) + attribute.Name + A.US.ZZ(300439) + value + A.US.ZZ(300444));
                        result = string.Empty;
                    }
                    else
                    {
                        if (debugLevel == DebugLevel.Verbose)
                        {
                            logForNode(LogType.Warning, _node, A.US.ZZ(300353) + e.ParamName + A.US.ZZ(300449) + defaultValue + A.US.ZZ(300518) + attribute.Name + A.US.ZZ(300439) + value + A.US.ZZ(300444));
                        }
                        result = defaultValue;
                    }
                }
                catch (Exception e)
                {
                    // Any other failure is logged and the span becomes empty, so one bad
                    // expression does not stop the loop.
                    Log.Exception(e);
                    result = string.Empty;
                }

                value = value.Remove(start, length).Insert(start, result);
                // Writing back into the attribute changes the XmlNode itself, so later reads of
                // this node see the expanded text.
                attribute.Value = value;
            }
        }
    }

    private static void createController(XmlNode _node, XUiView _view, XUiController _parent)
    {
        XmlElement element = (XmlElement)_node;
        XUi xui = _view.xui;
        // With the type-name attribute, the name is run through a format string unless it already
        // starts with a given prefix, then looked up. A name that does not resolve falls back to a
        // plain XUiController with no log.
        if (element.HasAttribute(A.US.ZZ(44360)))
        {
            string typeName = element.GetAttribute(A.US.ZZ(44360));
            if (!typeName.StartsWith(A.US.ZZ(299301)))
            {
                typeName = string.Format(A.US.ZZ(299312), typeName);
            }
            Type controllerType = Type.GetType(typeName);
            if (controllerType != null)
            {
                _view.Controller = (XUiController)Activator.CreateInstance(controllerType);
            }
            else
            {
                _view.Controller = new XUiController();
            }
        }
        else
        {
            _view.Controller = new XUiController();
        }
        _view.Controller.xui = xui;
        // A drag-and-drop window controller is also recorded on the XUi; a later one replaces an
        // earlier one.
        if (_view.Controller is XUiC_DragAndDropWindow)
        {
            xui.dragAndDrop = _view.Controller as XUiC_DragAndDropWindow;
        }
        // Links both ways so the parent reaches the child and the child its parent; with a null
        // parent the controller stays a root.
        if (_parent != null)
        {
            _view.Controller.Parent = _parent;
            _parent.AddChild(_view.Controller);
        }
        // Defaults are applied only after the controller exists and is linked to its parent.
        _view.SetDefaults(_parent);
    }

    private static void logForNode(LogType _logType, XmlNode _node, string _message)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(_message);
        builder.Append(A.US.ZZ(300693));
        appendNodePath(builder, _node);
        string text = builder.ToString();
        // Only Error, Warning and Log are handled; any other LogType throws
        // ArgumentOutOfRangeException.
        switch (_logType)
        {
            case LogType.Error:
                Log.Error(text);
                break;
            case LogType.Warning:
                Log.Warning(text);
                break;
            case LogType.Log:
                Log.Out(text);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static void appendNodePath(StringBuilder _builder, XmlNode _node)
    {
        // Recursing first writes ancestors before the node, outermost first. A root element's
        // parent is the XmlDocument, which adds no name, so the path begins with a separator.
        if (_node.ParentNode != null)
        {
            appendNodePath(_builder, _node.ParentNode);
            _builder.Append(A.US.ZZ(157171));
        }
        XmlElement element = _node as XmlElement;
        if (element != null)
        {
            // Elements carrying this particular attribute show its value next to their name, which
            // tells apart siblings with the same tag.
            if (element.HasAttribute(A.US.ZZ(129738)))
            {
                _builder.Append(_node.Name);
                _builder.Append(A.US.ZZ(63647));
                _builder.Append(element.GetAttribute(A.US.ZZ(129738)));
                _builder.Append(A.US.ZZ(2845));
            }
            else
            {
                _builder.Append(_node.Name);
            }
        }
    }

    public struct StyleData
    {
        public string Name;
        public string Type;
        public Dictionary<string, StyleEntryData> StyleEntries;

        public StyleData(string _name, string _type)
        {
            this.Type = _type;
            this.Name = _name;
            this.StyleEntries = new Dictionary<string, StyleEntryData>();
            // The key is Type.Name when both are non-empty, so "button" and "big" give
            // "button.big". Otherwise it is whichever one is non-empty; with both empty a warning
            // is logged and the empty key is used.
            var styleKey = string.Empty;
            if (this.Type != string.Empty)
            {
                if (this.Name != string.Empty)
                {
                    styleKey = Type + "." + Name;
                }
                else
                {
                    styleKey = Type;
                }
            }
            else
            {
                if (this.Type == string.Empty && this.Name != string.Empty)
                {
                    styleKey = Name;
                }
                else
                {
                    
                    if (this.Type == string.Empty && this.Name == string.Empty)
                    {
                        Log.Warning("Invalid StyleData");
                    }
                }
            }
            // The struct registers a copy of itself, and the copy shares the StyleEntries
            // dictionary, so entries added later through either one are seen by both.
            styles.Add(styleKey, this);
        }
    }

    public struct StyleEntryData
    {
        public string Name;
        string rawValue;

        public StyleEntryData(string _name, string _value)
        {
            Name = _name;
            rawValue = _value;
        }

        public string Value
        {
            get {
                var result = rawValue;
                // A value containing "@" is a reference: every "@" and "{" is removed and the rest
                // is looked up among the "panel" style's entries, so "@gap" looks up "gap". With
                // no "panel" style the indexer throws KeyNotFoundException; an unknown entry
                // leaves the raw text.
                if (rawValue.Contains("@"))
                {
                    var uiElementToFetch = rawValue.Replace("@", string.Empty)
                        .Replace("{","");
                    var fetchedStyles = styles["panel"];
                    if (fetchedStyles.StyleEntries.ContainsKey(uiElementToFetch))
                    {
                        // Reading the referenced entry's Value lets references chain; the result
                        // is then stored into rawValue of this copy.
                        result = fetchedStyles.StyleEntries[uiElementToFetch].Value;
                        rawValue = result;
                    }
                }

                return result;
            }
        }
    }

    private enum DebugLevel
    {
        Off = 0,
        Default = 1,
        Verbose = 2
    }
}

internal static class XUiUpdateHandler
{
    private static List<XUi> xuis = new List<XUi>();

    public static void Add(XUi _xui)
    {
        // Duplicates are skipped, so each XUi is updated once per Update call.
        if (!xuis.Contains(_xui))
        {
            xuis.Add(_xui);
        }
    }

    public static void Remove(XUi _xui)
    {
        xuis.Remove(_xui);
    }

    public static void Update()
    {
        using (ProfilerUsingFactory.Profile("XUiUpdateHandler.Update"))
        {
            if (xuis.Count > 0)
            {
                for (int i = 0; i < xuis.Count; i++)
                {
                    // Null entries are skipped, not removed.
                    if (xuis[i] != null)
                    {
                        // Every registered XUi receives the same frame delta time.
                        xuis[i].OnUpdateDeltaTime(Time.deltaTime);
                    }
                }
            }
        }
    }
}
