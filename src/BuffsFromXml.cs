/*
 * Loads buff definitions from an XML file into MultiBuffClass.s_classes. CreateBuffs checks that
 * the root has children, hands the root to parseBuffs, and turns any exception into logged errors
 * and a false result. parseBuffs builds one MultiBuffClass per buff element. It reads the
 * conditions attribute through parseConditions and parseCondition, and each modifier descendant
 * through parseModifier, which uses parseDuration. The table is cleared first, and each buff is
 * stored only after all its modifiers parse, so a failure leaves only the buffs completed before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;


public partial class BuffsFromXml
{
    public BuffsFromXml()
    {
    }

    /// <summary>
    /// Returns true only when the whole root was read; any exception from parsing, including format
    /// errors from int.Parse, is logged with its stack trace and gives false.
    /// </summary>
    public static bool CreateBuffs(XmlFile xmlFile)
    {
        try
        {
            XmlElement documentElement = xmlFile.XmlDoc.DocumentElement;
            // A root with no child nodes is rejected before anything is cleared, so the buffs
            // loaded earlier stay in place.
            if (documentElement.ChildNodes.Count < 1)
            {
                throw new Exception("No element <buffs>");
            }

            parseBuffs(documentElement);
        }
        catch (Exception ex)
        {
            Log.Error("Error in " + xmlFile.Filename + ": " + ex.Message + "\n");
            Log.Error("Failed loading buff configuration file!");
            Log.Error(ex.StackTrace);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Splits around the operator, a run of one or two of the characters &lt; &gt; = !, which is kept
    /// as the middle piece. Fewer than three pieces is rejected, and each piece is trimmed before
    /// use. The third piece is parsed with Utils.ParseFloat.
    /// </summary>
    private static MultiBuffClassCondition parseCondition(string _condition)
    {
        // The capture group makes Regex.Split keep the operator as its own piece: "food >= 20"
        // gives "food ", ">=" and " 20". Pieces after the third, from a second operator, are
        // ignored.
        string[] array = Regex.Split(_condition, "([<>=!]{1,2})");
        if (array.Length < 3)
        {
            throw new Exception("Invalid condition in MultiBuff");
        }
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = array[i].Trim();
        }
        MultiBuffClassCondition multiBuffClassCondition = new MultiBuffClassCondition();
        multiBuffClassCondition.Counter = array[0];
        string text = array[1];
        // A lone "=", "!" or "!=" splits cleanly but reaches the default case and throws.
        switch (text)
        {
            case ">":
                multiBuffClassCondition.ConditionType = EnumMultiBuffClassConditionType.Counter_Greater;
                break;
            case ">=":
            case "=>":
            case "gte":
            case "ge":
                multiBuffClassCondition.ConditionType = EnumMultiBuffClassConditionType.Counter_GreaterOrEqual;
                break;
            case "<":
                multiBuffClassCondition.ConditionType = EnumMultiBuffClassConditionType.Counter_Less;
                break;
            case "<=":
            case "=<":
            case "lte":
            case "le":
                multiBuffClassCondition.ConditionType = EnumMultiBuffClassConditionType.Counter_LessOrEqual;
                break;
            case "==":
                multiBuffClassCondition.ConditionType = EnumMultiBuffClassConditionType.Counter_Equals;
                break;
            default:
                throw new Exception("Unknown condition operator in MultiBuff '" + array[1] + "'");
        }
        multiBuffClassCondition.Value = Utils.ParseFloat(array[2]);
        return multiBuffClassCondition;
    }

    private static Dictionary<string, MultiBuffClassCondition> parseConditions(string _conditions)
    {
        Dictionary<string, MultiBuffClassCondition> dictionary = new Dictionary<string, MultiBuffClassCondition>();
        // Conditions are separated by ';'. An empty piece, such as one after a trailing ';',
        // yields a single piece in parseCondition and throws.
        string[] array = _conditions.Split(new char[]
        {
            ';'
        });
        foreach (string text in array)
        {
            string condition = text.Trim();
            MultiBuffClassCondition multiBuffClassCondition = parseCondition(condition);
            // Keyed by counter name, so a later condition on the same counter replaces an earlier
            // one: "a > 1; a < 5" keeps only a < 5.
            dictionary[multiBuffClassCondition.Counter] = multiBuffClassCondition;
        }
        return dictionary;
    }

    private static void parseModifier(MultiBuffClass _buff, XmlElement _element)
    {
        // A modifier needs at least one of buff or modate_type; with neither it throws.
        if (!_element.HasAttribute("modate_type"))
        {
            if (!_element.HasAttribute("buff"))
            {
                throw new Exception("Multibuff modifier has no 'target_stat' defined!");
            }
        }
        MultiBuffClass.Modifier modifier = new MultiBuffClass.Modifier();
        // -1 remains when stack_max is absent; only that attribute overwrites it.
        modifier.ModifierStackMax = -1;
        // Count marks "not yet set": if modate_type matches none of the stat names below,
        // TargetStat is still Count and the element is rejected. With a buff target it stays
        // Count.
        modifier.TargetStat = EnumMultiBuffModifier.Count;
        if (_element.HasAttribute("buff"))
        {
            modifier.TargetBuff = _element.GetAttribute("buff");
        }
        else
        {
            string attribute = _element.GetAttribute("modate_type");
            switch (attribute)
            {
                case "stat_stamina":
                    modifier.TargetStat = EnumMultiBuffModifier.Stamina;
                    break;
                case "stat_health":
                    modifier.TargetStat = EnumMultiBuffModifier.Health;
                    break;
                case "stat_stomsickness":
                    modifier.TargetStat = EnumMultiBuffModifier.Sickness;
                    break;
                case "stat_stomgassy":
                    modifier.TargetStat = EnumMultiBuffModifier.Gassiness;
                    break;
                case "stat_speed":
                    modifier.TargetStat = EnumMultiBuffModifier.SpeedModifier;
                    break;
                case "stat_drainedlevel":
                    modifier.TargetStat = EnumMultiBuffModifier.Wellness;
                    break;
                case "stat_temperature":
                    modifier.TargetStat = EnumMultiBuffModifier.CoreTemp;
                    break;
                case "stat_stomfood":
                    modifier.TargetStat = EnumMultiBuffModifier.Food;
                    break;
                case "stat_stomwater":
                    modifier.TargetStat = EnumMultiBuffModifier.Water;
                    break;
            }
            if (modifier.TargetStat == EnumMultiBuffModifier.Count)
            {
                throw new Exception("Unknown buff_type '" + attribute + "'");
            }
        }
        if (!_element.HasAttribute("modate_name"))
        {
            throw new Exception("Multibuff modifier has no 'modate_name'");
        }
        // modate_name must hold an integer, which becomes the modifier's UID; other text makes
        // int.Parse throw.
        modifier.ModifierUID = int.Parse(_element.GetAttribute("modate_name"));
        if (_element.HasAttribute("duration"))
        {
            parseDuration(
                _element.GetAttribute("duration"),
                out modifier.ModifierFDuration,
                out modifier.ModifierIDuration
            );
        }
        // A buff-targeting modifier reads only rate and must have it; max, value, add, mul and
        // over_time are not looked at for it.
        if (modifier.TargetBuff != null)
        {
            if (_element.HasAttribute("rate"))
            {
                modifier.TypeOfModifier = EnumMultiBuffModifierType.SetTickRate;
                Utils.ParseMinMaxCount(
                    _element.GetAttribute("rate"),
                    out modifier.ModifierValueStart,
                    out modifier.ModifierValueEnd
                );
            }
            else
            {
                throw new Exception("Target buff has no tick rate specified!");
            }
        }
        else if (_element.HasAttribute("max"))
        {
            // For a stat target, the first attribute present in the order max, value, add, mul,
            // over_time picks the operation, and any later ones on the same element are ignored.
            // Each is split by Utils.ParseMinMaxCount into a start and an end value.
            modifier.TypeOfModifier = EnumMultiBuffModifierType.Max;
            Utils.ParseMinMaxCount(
                _element.GetAttribute("max"),
                out modifier.ModifierValueStart,
                out modifier.ModifierValueEnd
            );
        }
        else if (_element.HasAttribute("value"))
        {
            modifier.TypeOfModifier = EnumMultiBuffModifierType.SetValue;
            Utils.ParseMinMaxCount(
                _element.GetAttribute("value"),
                out modifier.ModifierValueStart,
                out modifier.ModifierValueEnd
            );
        }
        else if (_element.HasAttribute("add"))
        {
            modifier.TypeOfModifier = EnumMultiBuffModifierType.ModifyValue;
            Utils.ParseMinMaxCount(
                _element.GetAttribute("add"),
                out modifier.ModifierValueStart,
                out modifier.ModifierValueEnd
            );
        }
        else if (_element.HasAttribute("mul"))
        {
            modifier.TypeOfModifier = EnumMultiBuffModifierType.MulValue;
            Utils.ParseMinMaxCount(
                _element.GetAttribute("mul"),
                out modifier.ModifierValueStart,
                out modifier.ModifierValueEnd
            );
        }
        else
        {
            if (!_element.HasAttribute("over_time"))
            {
                throw new Exception(
                    "Multibuff modifier has no target operation, must be one of 'rate', 'value', 'add', 'mul', or 'over_time'"
                );
            }
            modifier.TypeOfModifier = EnumMultiBuffModifierType.ValueOT;
            Utils.ParseMinMaxCount(
                _element.GetAttribute("over_time"),
                out modifier.ModifierValueStart,
                out modifier.ModifierValueEnd
            );
            if (_element.HasAttribute("frequency"))
            {
                // frequency is read only for over_time modifiers.
                modifier.ModifierFrequency = Utils.ParseFloat(_element.GetAttribute("frequency"));
            }
        }
        if (_element.HasAttribute("stack_max"))
        {
            modifier.ModifierStackMax = int.Parse(_element.GetAttribute("stack_max"));
        }
        if (_element.HasAttribute("categories"))
        {
            modifier.CategoryFlags = MultiBuffAction.ParseCategories(_element.GetAttribute("categories"));
        }
        // Modifiers are appended in document order.
        _buff.Modifiers.Add(modifier);
    }

    private static void parseDuration(string _duration, out float _fDuration, out int _iDuration)
    {
        // Both outputs start at zero, so an empty or missing duration leaves both zero.
        _fDuration = 0f;
        _iDuration = 0;
        if (_duration.EmptyOrNull())
        {
            return;
        }
        // A trailing 't' selects the integer form: "5t" gives _iDuration 50 and _fDuration 0. Any
        // other text is read as a float: "2.5" gives _fDuration 2.5 and _iDuration 0.
        char lastChar = _duration[_duration.Length - 1];
        if (lastChar == 't')
        {
            _duration = _duration.Substring(0, _duration.Length - 1);
            int ticks = int.Parse(_duration);
            _iDuration = ticks * 10;
        }
        else
        {
            float seconds = Utils.ParseFloat(_duration);
            _fDuration = seconds;
        }
    }

    /// <summary>
    /// Reads each &lt;buff id name conditions&gt; of the root with its &lt;modifier&gt; children into
    /// MultiBuffClass.s_classes, replacing the buffs loaded before.
    /// </summary>
    private static void parseBuffs(XmlElement _root)
    {
        // Clearing first makes a reload replace every earlier buff rather than merge with it.
        MultiBuffClass.s_classes.Clear();
        foreach (XmlElement element in _root.GetElementsByTagName("buff"))
        {
            string id = element.GetAttribute("id");
            // GetAttribute returns an empty string for a missing id, which is rejected just like a
            // repeated one.
            if (id.EmptyOrNull() || MultiBuffClass.s_classes.ContainsKey(id))
            {
                throw new Exception("Buff without id or with a duplicate id '" + id + "'");
            }
            // The display name falls back to the id when no name attribute is given.
            MultiBuffClass buff = new MultiBuffClass(id, element.HasAttribute("name") ? element.GetAttribute("name") : id);
            if (element.HasAttribute("conditions"))
            {
                buff.Conditions = parseConditions(element.GetAttribute("conditions"));
            }
            buff.Description = element.GetAttribute("description");
            // cures and causes are always parsed, from an empty string when absent, while
            // overrides stays null when absent, keeping "absent" apart from "empty".
            buff.Cures = MultiBuffAction.ParseCategories(element.GetAttribute("cures"));
            buff.Causes = MultiBuffAction.ParseCategories(element.GetAttribute("causes"));
            buff.Descriptor.Overrides = element.HasAttribute("overrides") ? MultiBuffAction.ParseCategories(element.GetAttribute("overrides")) : null;
            // GetElementsByTagName searches all descendants, so modifier elements nested deeper
            // under the buff are collected too.
            foreach (XmlElement modifier in element.GetElementsByTagName("modifier"))
            {
                parseModifier(buff, modifier);
            }
            // Reached only after every modifier parsed; a bad modifier throws first and the buff
            // is never stored.
            MultiBuffClass.s_classes[id] = buff;
        }
    }
}
