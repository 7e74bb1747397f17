using System;
using System.Collections.Generic;
using System.Xml;

public partial class QuestsFromXml
{
	/// <summary>
	/// Any exception is logged here and reported as false instead of propagating. The clear runs
	/// first, so a failed load does not keep the previously loaded quests.
	/// </summary>
	public static bool CreateQuests(XmlFile xmlFile)
	{
		try
		{
			QuestClass.s_Quests.Clear();
			XmlElement documentElement = xmlFile.XmlDoc.DocumentElement;
			// ChildNodes also counts comment nodes, so a root holding only a comment passes this
			// check.
			if (documentElement.ChildNodes.Count < 1)
			{
				throw new Exception("No Quests in XML file!");
			}
			QuestsFromXml.processQuests(documentElement);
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
	
	private static void loadAction(QuestClass _questClass, XmlElement _questNode)
	{
		if (!_questNode.HasAttribute("type"))
		{
			throw new Exception("Quests must have a type to define what type of quest they are!");
		}
		BaseQuestAction baseQuestAction = null;
		// The class name is built from the attribute, e.g. type="ShowTip" gives
		// "QuestActionShowTip". Type.GetType without an assembly name searches only the calling
		// assembly and mscorlib.
		string arg = string.Format("QuestAction{0}", _questNode.GetAttribute("type"));
		// An unknown type (null), a class that is not a BaseQuestAction, or a throw from AddAction
		// are all reported as a missing class.
		try
		{
			Type type = Type.GetType(arg);
			baseQuestAction = (BaseQuestAction)Activator.CreateInstance(type);
			_questClass.AddAction(baseQuestAction);
		}
		catch (Exception)
		{
			throw new Exception("Can't find QuestAction with Class Name " + arg + " in Code!");
		}
		// id and value are optional and keep their defaults when absent.
		if (_questNode.HasAttribute("id"))
		{
			baseQuestAction.ID = _questNode.GetAttribute("id");
		}
		if (_questNode.HasAttribute("value"))
		{
			baseQuestAction.Value = _questNode.GetAttribute("value");
		}
	}
	
	private static void loadObjective(QuestClass _questClass, XmlElement _questNode)
	{
		if (!_questNode.HasAttribute("type"))
		{
			throw new Exception("Objective must have a type!");
		}
		BaseObjective baseObjective = null;
		// This follows the same lookup rule as actions, with the prefix "Objective".
		string arg = string.Format("Objective{0}", _questNode.GetAttribute("type"));
		try
		{
			Type type = Type.GetType(arg);
			baseObjective = (BaseObjective)Activator.CreateInstance(type);
			_questClass.AddObjective(baseObjective);
		}
		catch (Exception)
		{
			throw new Exception("Can't find Objective with Class Name " + arg + " in Code!");
		}
		if (_questNode.HasAttribute("id"))
		{
			baseObjective.ID = _questNode.GetAttribute("id");
		}
		if (_questNode.HasAttribute("value"))
		{
			baseObjective.Value = _questNode.GetAttribute("value");
		}
		if (_questNode.HasAttribute("optional"))
		{
			// Convert.ToBoolean accepts only "true" or "false" in any case; any other text throws
			// FormatException.
			baseObjective.Optional = Convert.ToBoolean(_questNode.GetAttribute("optional"));
		}
		if (_questNode.HasAttribute("phase"))
		{
			// Convert.ToByte allows 0 to 255 and throws outside that range. HighestPhase keeps the
			// largest phase across all objectives.
			byte b = Convert.ToByte(_questNode.GetAttribute("phase"));
			baseObjective.Phase = b;
			if (b > _questClass.HighestPhase)
			{
				_questClass.HighestPhase = b;
			}
		}
	}
	
	private static void loadReward(QuestClass _questClass, XmlElement _questNode)
	{
		if (!_questNode.HasAttribute("type"))
		{
			throw new Exception("Rewards must have a type to define the type of reward this is!");
		}
		BaseReward baseReward = null;
		// This follows the same lookup rule, with the prefix "Reward".
		string arg = string.Format("Reward{0}", _questNode.GetAttribute("type"));
		try
		{
			Type type = Type.GetType(arg);
			baseReward = (BaseReward)Activator.CreateInstance(type);
			_questClass.AddReward(baseReward);
		}
		catch (Exception)
		{
			throw new Exception("Can't find Reward with Class Name " + arg + " in Code!");
		}
		if (_questNode.HasAttribute("id"))
		{
			baseReward.ID = _questNode.GetAttribute("id");
		}
		if (_questNode.HasAttribute("value"))
		{
			baseReward.Value = _questNode.GetAttribute("value");
		}
		if (_questNode.HasAttribute("hidden"))
		{
			baseReward.HiddenReward = Convert.ToBoolean(_questNode.GetAttribute("hidden"));
		}
		if (_questNode.HasAttribute("notification_display"))
		{
			string text = _questNode.GetAttribute("notification_display");
			if (text != null)
			{
				// Unrecognised values leave ReceiveStage unchanged.
				switch (text)
				{
				case "OnQuestStart":
					baseReward.ReceiveStage = BaseReward.ReceiveStages.QuestStart;
					break;
				case "OnQuestComplete":
					baseReward.ReceiveStage = BaseReward.ReceiveStages.QuestCompletion;
					break;
				case "OnQuestCompleteAll":
					baseReward.ReceiveStage = BaseReward.ReceiveStages.AfterCompleteNotification;
					break;
				}
			}
		}
		if (_questNode.HasAttribute("optional"))
		{
			baseReward.Optional = Convert.ToBoolean(_questNode.GetAttribute("optional"));
		}
		// This runs after every attribute has been applied to the reward.
		baseReward.SetupGlobalRewardSettings();
	}

	/// <summary>
	/// Reads each &lt;quest id name repeatable&gt; of the root into QuestClass.s_Quests, with its &lt;action&gt;,
	/// &lt;objective&gt;, &lt;reward&gt; and &lt;requirement&gt; children in file order.
	/// </summary>
	private static void processQuests(XmlElement _root)
	{
		foreach (XmlNode node in _root.ChildNodes)
		{
			XmlElement questNode = node as XmlElement;
			if (questNode == null || questNode.Name != "quest")
			{
				continue;
			}
			string id = questNode.GetAttribute("id");
			if (id.EmptyOrNull() || QuestClass.s_Quests.ContainsKey(id))
			{
				throw new Exception("Quest without id or with a duplicate id '" + id + "'");
			}
			QuestClass questClass = new QuestClass(id);
			questClass.Name = questNode.GetAttribute("name");
			questClass.Repeatable = questNode.GetAttribute("repeatable") == "true";
			foreach (XmlNode childNode in questNode.ChildNodes)
			{
				XmlElement child = childNode as XmlElement;
				if (child == null)
				{
					continue;
				}
				switch (child.Name)
				{
				case "action":
					QuestsFromXml.loadAction(questClass, child);
					break;
				case "objective":
					QuestsFromXml.loadObjective(questClass, child);
					break;
				case "reward":
					QuestsFromXml.loadReward(questClass, child);
					break;
				case "requirement":
					QuestsFromXml.loadRequirement(questClass, child);
					break;
				}
			}
			QuestClass.s_Quests[id] = questClass;
		}
	}

	/// <summary>Creates the class "Requirement" + type, e.g. RequirementBuff, with its id and value.</summary>
	private static void loadRequirement(QuestClass _questClass, XmlElement _questNode)
	{
		Type type = Type.GetType("Requirement" + _questNode.GetAttribute("type"));
		if (type == null || !typeof(BaseRequirement).IsAssignableFrom(type))
		{
			throw new Exception("Can't find Requirement with Class Name Requirement" + _questNode.GetAttribute("type") + " in Code!");
		}
		BaseRequirement requirement = (BaseRequirement)Activator.CreateInstance(type);
		requirement.ID = _questNode.GetAttribute("id");
		requirement.Value = _questNode.GetAttribute("value");
		_questClass.AddRequirement(requirement);
	}
}
