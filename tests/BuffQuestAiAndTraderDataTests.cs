/*
 * Checks that the shipped config data loads and yields the expected buffs, sounds, vehicles,
 * weather values, quests, utility AI choices and trader stock. Most tests first call
 * LoadShippedStaticData, which lays out a dedicated scene and loads everything from the Config
 * folder of a temp data path. While loading, it collects every message that is not a plain Log
 * message, and it fails the test on any of them. One test writes its own buffs.xml instead. The AI
 * tests build bare entities with NewEntity and hand them to a utility AI Context as targets.
 */
using System.Collections.Generic;
using UAI;
using System.IO;
using UnityEngine;
using Xunit;

public class BuffQuestAiAndTraderDataTests : WorldTestClass
{
    /// <summary>Loads the shipped config files as the start does and checks that none logs an error or a warning.</summary>
    private static void LoadShippedStaticData()
    {
        // UseTempDataPath returns the data root; its Config folder is what gets loaded below.
        string data = TestWorld.UseTempDataPath();
        Scene.LayOutDedicated();
        List<string> problems = new List<string>();
        Application.LogCallback onLog = (_message, _trace, _type) =>
        {
            // Warnings, errors, asserts and exceptions all count as problems; only LogType.Log is
            // ignored.
            if (_type != LogType.Log)
            {
                problems.Add(_message);
            }
        };
        Application.logMessageReceived += onLog;
        bool loaded = StaticDataLoader.LoadAll(Path.Combine(data, "Config"));
        // The handler is removed before Stop, so anything logged while shutting down is not
        // counted.
        Application.logMessageReceived -= onLog;
        TestWorld.Stop();
        // Problems are asserted before the load result, so a failed load reports the logged
        // messages instead of just false.
        Assert.Empty(problems);
        Assert.True(loaded);
    }

    [Fact]
    public void ShippedBuffsLoadWithTheirModifiersAndAGreaterOrEqualCounterCondition()
    {
        LoadShippedStaticData();
        MultiBuffClass infection = MultiBuffClass.FindClass("infection");
        // The infection buff's condition "c" is expected to parse as a counter greater-or-equal
        // with the value 5.
        MultiBuffClassCondition condition = infection.Conditions["c"];
        Assert.Equal(EnumMultiBuffClassConditionType.Counter_GreaterOrEqual, condition.ConditionType);
        Assert.Equal(5f, condition.Value);
        Assert.Equal(500, infection.Modifiers[0].ModifierIDuration);
        Assert.Equal("bleeding", infection.Modifiers[1].TargetBuff);
        Assert.Equal(2f, infection.Modifiers[1].ModifierValueEnd);
        Assert.Equal(EnumMultiBuffModifierType.ValueOT, MultiBuffClass.FindClass("bleeding").Modifiers[0].TypeOfModifier);
    }

    /// <summary>The reversed spellings => and =< are the or-equal conditions too.</summary>
    [Fact]
    public void ReversedOrEqualSymbolsParseAsOrEqualConditions()
    {
        string config = Path.Combine(TestWorld.UseTempDataPath(), "Config");
        // Inside the attribute, &lt; is the XML escape for <, so the conditions read c=>5 and
        // d=<3.
        File.WriteAllText(Path.Combine(config, "buffs.xml"), "<buffs><buff id=\"reversed\" name=\"Reversed\" conditions=\"c=>5;d=&lt;3\"/></buffs>");
        // Calls the buff parser directly on this one file, without the shipped data.
        Assert.True(BuffsFromXml.CreateBuffs(new XmlFile(config, "buffs")));
        MultiBuffClass reversed = MultiBuffClass.FindClass("reversed");
        Assert.Equal(EnumMultiBuffClassConditionType.Counter_GreaterOrEqual, reversed.Conditions["c"].ConditionType);
        Assert.Equal(EnumMultiBuffClassConditionType.Counter_LessOrEqual, reversed.Conditions["d"].ConditionType);
    }

    [Fact]
    public void ShippedSoundsVehiclesAndWeatherSurvivalLoad()
    {
        LoadShippedStaticData();
        Assert.Equal(50f, Audio.Manager.audioData["pistol_fire"].noiseData.range);
        Assert.Equal("9", VehicleManager.vehicleProperties["minibike"].Values["maxSpeed"]);
        Assert.Equal(45f, WeatherSurvivalParameters.Values["temperature.cold"]);
    }

    [Fact]
    public void ShippedQuestsLoadWithTheCheckedInActionsAndTheBuffRequirement()
    {
        LoadShippedStaticData();
        QuestClass quest = QuestClass.s_Quests["quest_cureInfection"];
        Assert.IsType<QuestActionTrackQuest>(quest.Actions[0]);
        Assert.Equal("infection", Assert.IsType<QuestActionShowTip>(quest.Actions[1]).Value);
        Assert.IsType<RequirementBuff>(quest.Requirements[0]);
        Assert.Equal(1, quest.HighestPhase);
        Assert.Equal("quest_treasure", Assert.IsType<RewardQuest>(quest.Rewards[0]).ID);
        Assert.IsType<QuestActionTreasureChest>(QuestClass.s_Quests["quest_treasure"].Actions[0]);
    }

    /// <summary>
    /// Creates a GameObject named after T, adds T as a component and sets its position. The entity
    /// is not spawned into any world.
    /// </summary>
    private static EntityAlive NewEntity<T>(Vector3 _position) where T : EntityAlive
    {
        T entity = new GameObject(typeof(T).Name).AddComponent<T>();
        entity.position = _position;
        return entity;
    }

    [Fact]
    public void ShippedUtilityAIPackageScoresItsActionsAndPicksTheBest()
    {
        LoadShippedStaticData();
        Context context = new Context(NewEntity<EntityAlive>(Vector3.zero));
        EntityAlive player = NewEntity<EntityPlayer>(new Vector3(10f, 0f, 0f));
        context.ConsiderationData.EntityTargets.Add(player);
        // The player target is 10 units away and the waypoint 5 units away, both along the x axis
        // from the deciding entity at the origin.
        context.ConsiderationData.WaypointTargets.Add(new Vector3(5f, 0f, 0f));
        UAIAction action;
        object target;
        float score = UAIBase.AIPackages["Zombie"].DecideAction(context, out action, out target);
        // Factors 1 and 2/3 make up to (2/3 + 1/3 * 1/2 * 2/3) * weight 2.
        TestWorld.Stop();
        Assert.Equal("ChasePlayer", action.Name);
        Assert.Same(player, target);
        // 2/3 + 1/3 * 1/2 * 2/3 = 2/3 + 1/9 = 7/9, and 7/9 times the weight 2 is 14/9, about
        // 1.5556, compared to four decimals.
        Assert.Equal(14f / 9f, score, 4);
    }

    [Fact]
    public void UtilityAIWeighsNoMoreEntityTargetsThanItsLimit()
    {
        LoadShippedStaticData();
        Context context = new Context(NewEntity<EntityAlive>(Vector3.zero));
        context.ConsiderationData.EntityTargets.Add(NewEntity<EntityAlive>(Vector3.one));
        context.ConsiderationData.EntityTargets.Add(NewEntity<EntityPlayer>(Vector3.one));
        context.ConsiderationData.WaypointTargets.Add(Vector3.one);
        // The limit is static, so it is saved here and put back after DecideAction. With a limit
        // of 1, only the first entity target (a plain EntityAlive) is weighed, the player second
        // in the list is never considered, and Wander wins.
        int limit = UAIBase.MaxEntitiesToConsider;
        UAIBase.MaxEntitiesToConsider = 1;
        UAIAction action;
        object target;
        UAIBase.AIPackages["Zombie"].DecideAction(context, out action, out target);
        UAIBase.MaxEntitiesToConsider = limit;
        TestWorld.Stop();
        Assert.Equal("Wander", action.Name);
    }

    [Fact]
    public void TraderRestockKeepsTheStockWithinItsBounds()
    {
        LoadShippedStaticData();
        TraderInfo info = TraderInfo.traderInfoList[1];
        World world = new World("Flatland", "Traders");
        TraderManager manager = new TraderManager(world);
        TraderData trader = new TraderData { TraderID = 1 };
        // Simulates 30 reset intervals, each requested 5 ticks into the interval. With interval I,
        // day 2 requests at 2I+5 and expects lastInventoryUpdate to be 2I+1, not the request time.
        for (int day = 0; day < 30; day++)
        {
            world.worldTime = (ulong)day * (ulong)info.ResetIntervalInTicks + 5;
            manager.TraderInventoryRequested(trader, 0);
            Assert.Equal((ulong)day * (ulong)info.ResetIntervalInTicks + 1, trader.lastInventoryUpdate);
            // Every restock must hold between MinInventory and MaxInventory items, start with the
            // stone axe and keep exactly one tier group.
            Assert.InRange(trader.PrimaryInventory.Count, info.MinInventory, info.MaxInventory);
            Assert.Equal("meleeToolStoneAxe", ItemClass.GetForId(trader.PrimaryInventory[0].itemValue.type).GetItemName());
            Assert.Single(trader.TierItemGroups);
        }
    }
}
