using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The file parsers and the view parser of XUiFromXml: the windows file gives the window groups,
/// the templates file (with the stored styles file) the styles, the controllers file the reusable
/// controls; parseViewElement turns one element into its view and controller, with its children.
/// </summary>
public partial class XUiFromXml
{
	/// <summary>Caches each window_group element of the windows file by its name.</summary>
	private static void parseWindowsFile(XmlFile _xmlFile)
	{
		foreach (XmlNode node in _xmlFile.XmlDoc.DocumentElement.ChildNodes)
		{
			if (node is XmlElement && node.Name == "window_group")
			{
				windowGroupNodes[((XmlElement)node).GetAttribute("name")] = node;
			}
		}
	}

	/// <summary>Builds the styles: those of the stored styles file, then those of the templates file.</summary>
	private static void parseTemplatesFile(XmlFile _xmlFile)
	{
		if (stylesFile != null)
		{
			parseStyles(stylesFile);
		}
		parseStyles(_xmlFile);
	}

	private static void parseStyles(XmlFile _xmlFile)
	{
		foreach (XmlNode node in _xmlFile.XmlDoc.DocumentElement.ChildNodes)
		{
			XmlElement element = node as XmlElement;
			if (element == null || element.Name != "style")
			{
				continue;
			}
			StyleData style = new StyleData(element.GetAttribute("name"), element.GetAttribute("type"));
			foreach (XmlNode entryNode in element.ChildNodes)
			{
				XmlElement entry = entryNode as XmlElement;
				if (entry != null)
				{
					string name = entry.GetAttribute("name");
					style.StyleEntries[name] = new StyleEntryData(name, entry.GetAttribute("value"));
				}
			}
		}
	}

	/// <summary>Caches each control of the controllers file by its element name.</summary>
	private static void parseControllersFile(XmlFile _xmlFile)
	{
		foreach (XmlNode node in _xmlFile.XmlDoc.DocumentElement.ChildNodes)
		{
			if (node is XmlElement)
			{
				viewNodes[node.Name] = node;
			}
		}
	}

	/// <summary>
	/// Makes the element's view and controller under _parent. An element named after a control is
	/// that control's markup, with the element's attributes as the expressions' parameters and its
	/// name as the view's id. The styles for the element's type and its style attribute apply
	/// first, then its attributes: a "{field}" value becomes a binding, any other goes to the view,
	/// else the controller, else the controller's custom attributes.
	/// </summary>
	private static XUiView parseViewElement(XmlNode _node, XUiController _parent, XUiWindowGroup _windowGroup, string _viewName, DictionaryList<string, object> _parameters)
	{
		XmlElement element = _node as XmlElement;
		if (element == null)
		{
			return null;
		}
		XmlNode control;
		if (viewNodes.TryGetValue(element.Name, out control))
		{
			DictionaryList<string, object> parameters = new DictionaryList<string, object>();
			foreach (XmlAttribute attribute in element.Attributes)
			{
				parameters.Add(attribute.Name, attribute.Value);
			}
			foreach (XmlNode markup in control.CloneNode(true).ChildNodes)
			{
				if (markup is XmlElement)
				{
					return parseViewElement(markup, _parent, _windowGroup, element.GetAttribute("name"), parameters);
				}
			}
			return null;
		}
		if (_parameters != null)
		{
			parseAttributeExpressions(_node, _parameters);
		}
		string id = _viewName != string.Empty ? _viewName : (element.HasAttribute("name") ? element.GetAttribute("name") : element.Name);
		XUiView view = createView(element.Name, id);
		if (view == null)
		{
			Log.Warning("XUi: unknown element <" + element.Name + "> in window group " + _windowGroup.Id);
			return null;
		}
		view.xui = _parent.xui;
		createController(_node, view, _parent);
		view.Controller.WindowGroup = _windowGroup;
		StyleData style;
		if (styles.TryGetValue(element.Name, out style))
		{
			applyStyle(style, view);
		}
		if (element.HasAttribute("style") && (styles.TryGetValue(element.Name + "." + element.GetAttribute("style"), out style) || styles.TryGetValue(element.GetAttribute("style"), out style)))
		{
			applyStyle(style, view);
		}
		foreach (XmlAttribute attribute in element.Attributes)
		{
			if (attribute.Name == "name" || attribute.Name == "style")
			{
				continue;
			}
			if (attribute.Value.Contains("{"))
			{
				new BindingInfo(view, attribute.Name, attribute.Value);
			}
			else
			{
				applyAttribute(view, attribute.Name, attribute.Value);
			}
		}
		foreach (XmlNode child in _node.ChildNodes)
		{
			parseViewElement(child, view.Controller, _windowGroup, string.Empty, _parameters);
		}
		return view;
	}

	private static XUiView createView(string _element, string _id)
	{
		switch (_element)
		{
			case "window":
				return new XUiV_Window(_id);
			case "label":
				return new XUiV_Label(_id);
			case "grid":
				return new XUiV_Grid(_id);
			case "sprite":
				return new XUiV_Sprite(_id);
			case "button":
				return new XUiV_Button(_id);
			case "gamepad_icon":
				return new XUiV_GamepadIcon(_id);
			case "panel":
				return new XUiV_Panel(_id);
			case "rect":
				return new XUiV_Rect(_id);
			case "texture":
				return new XUiV_Texture(_id);
			default:
				return null;
		}
	}

	private static void applyStyle(StyleData _style, XUiView _view)
	{
		foreach (StyleEntryData entry in _style.StyleEntries.Values)
		{
			applyAttribute(_view, entry.Name, entry.Value);
		}
	}

	private static void applyAttribute(XUiView _view, string _name, string _value)
	{
		XUiController controller = _view.Controller;
		if (!_view.ParseAttribute(_name, _value, controller.Parent) && !controller.ParseAttribute(_name, _value, controller.Parent))
		{
			controller.CustomAttributes[_name] = _value;
		}
	}

	/// <summary>
	/// One closed window group for each cached window_group element, its windows' views and
	/// controllers made by the view parser under the group's controller.
	/// </summary>
	public static List<XUiWindowGroup> LoadWindowGroups(XUi _xui)
	{
		List<XUiWindowGroup> groups = new List<XUiWindowGroup>();
		foreach (KeyValuePair<string, XmlNode> pair in windowGroupNodes)
		{
			XUiWindowGroup group = new XUiWindowGroup(pair.Key);
			group.Controller = new XUiController();
			group.Controller.xui = _xui;
			group.Controller.WindowGroup = group;
			foreach (XmlNode node in pair.Value.ChildNodes)
			{
				parseViewNode(node, group, group.Controller);
			}
			groups.Add(group);
		}
		return groups;
	}
}
