/*
 * Builds AI packages from an XML file into UAIBase. Load walks the root's element children and
 * hands each UAI_Packages element to the package reader. The reader builds each action and turns
 * its task and consideration elements into objects by looking up a type from the name attribute
 * with reflection. Cleanup hands off to UAIBase.Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UAI;

public partial class UAIFromXml
{
	public static void Load(XmlFile _xmlFile)
	{
		XmlElement documentElement = _xmlFile.XmlDoc.DocumentElement;
		// This counts all child nodes, so a root holding only comments or text passes the check
		// yet adds nothing.
		if (documentElement.ChildNodes.Count == 0)
		{
			throw new Exception("No element item found!");
		}
		foreach (object obj in documentElement.ChildNodes)
		{
			XmlNode xmlNode = (XmlNode)obj;
			if (xmlNode.NodeType == XmlNodeType.Element)
			{
				XmlElement _node = (XmlElement)xmlNode;
				if (_node.Name == "UAI_Packages")
				{
					UAIFromXml.UAIPackageFromXML(_node);
				}
			}
		}
	}

	public static void Cleanup()
	{
		UAIBase.Cleanup();
	}

	private static void UAITaskFromXML(UAIAction _aiAction, XmlElement _node)
	{
		// Every attribute, including name, ends up in the task's Parameters, found ignoring case.
		Dictionary<string, string> _attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		int num;
		for (int i = 0; i < _node.Attributes.Count; i = num + 1)
		{
			// Dictionary.Add throws on a duplicate key, and here attribute names that differ only
			// in case count as duplicates.
			_attributes.Add(_node.Attributes.Item(i).Name, _node.Attributes.Item(i).Value);
			num = i;
		}
		if (_node.HasAttribute("name"))
		{
			string text = string.Empty;
			text = _node.GetAttribute("name");
			// The name maps to a class in the UAI namespace; for example, name="Wander" gives
			// UAI.UAITaskWander. An unknown name finds no type, and the task is skipped without
			// error.
			Type type = Type.GetType("UAI.UAITask" + text);
			if (type != null)
			{
				UAITaskBase uaitaskBase = (UAITaskBase)Activator.CreateInstance(type);
				uaitaskBase.Name = text;
				uaitaskBase.Parameters = _attributes;
				_aiAction.AddTask(uaitaskBase);
			}
		}
	}

	private static void UAIConsiderationFromXML(UAIAction _aiAction, XmlElement _node)
	{
		// Unlike task parameters, consideration attributes are keyed case-sensitively, so lookups
		// must match the exact spelling.
		Dictionary<string, string> _attributes = new Dictionary<string, string>();
		int num;
		for (int i = 0; i < _node.Attributes.Count; i = num + 1)
		{
			_attributes.Add(_node.Attributes.Item(i).Name, _node.Attributes.Item(i).Value);
			num = i;
		}
		if (_node.HasAttribute("name"))
		{
			string text = string.Empty;
			text = _node.GetAttribute("name");
			Type type = Type.GetType("UAI.UAIConsideration" + text);
			if (type != null)
			{
				UAIConsiderationBase uaiconsiderationBase = (UAIConsiderationBase)Activator.CreateInstance(type);
				uaiconsiderationBase.Name = text;
				// Considerations receive their attributes through Init rather than through a
				// Parameters field.
				uaiconsiderationBase.Init(_attributes);
				_aiAction.AddConsideration(uaiconsiderationBase);
			}
		}
	}

	/// <summary>
	/// Reads each &lt;package name weight&gt; of the element, with its &lt;action name weight&gt;
	/// children and their &lt;task&gt; and &lt;consideration&gt; elements, into UAIBase.AIPackages.
	/// Weights default to 1.
	/// </summary>
	private static void UAIPackageFromXML(XmlElement _node)
	{
		// GetElementsByTagName matches descendants at any depth, not only direct children.
		foreach (XmlElement packageNode in _node.GetElementsByTagName("package"))
		{
			UAIPackage package = new UAIPackage(packageNode.GetAttribute("name"), UAIFromXml.weight(packageNode));
			foreach (XmlElement actionNode in packageNode.GetElementsByTagName("action"))
			{
				UAIAction action = new UAIAction(actionNode.GetAttribute("name"), UAIFromXml.weight(actionNode));
				foreach (XmlElement taskNode in actionNode.GetElementsByTagName("task"))
				{
					UAIFromXml.UAITaskFromXML(action, taskNode);
				}
				foreach (XmlElement considerationNode in actionNode.GetElementsByTagName("consideration"))
				{
					UAIFromXml.UAIConsiderationFromXML(action, considerationNode);
				}
				package.AddAction(action);
			}
			// A later package with the same name replaces the earlier one.
			UAIBase.AIPackages[package.Name] = package;
		}
	}

	private static float weight(XmlElement _node)
	{
		return _node.HasAttribute("weight") ? Utils.ParseFloat(_node.GetAttribute("weight")) : 1f;
	}
}
