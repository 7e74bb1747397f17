using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StaticDataTests
{
    /// <summary>Loads the shipped config files as the start does and checks that none logs an error or a warning.</summary>
    private static void LoadShippedStaticData()
    {
        string data = TestWorld.UseTempDataPath();
        Scene.LayOutDedicated();
        List<string> problems = new List<string>();
        Application.LogCallback onLog = (_message, _trace, _type) =>
        {
            if (_type != LogType.Log)
            {
                problems.Add(_message);
            }
        };
        Application.logMessageReceived += onLog;
        bool loaded = StaticDataLoader.LoadAll(Path.Combine(data, "Config"));
        Application.logMessageReceived -= onLog;
        TestWorld.Stop();
        Assert.Empty(problems);
        Assert.True(loaded);
    }

    [Fact]
    public void ShippedBuffsLoadWithTheirModifiersAndAGreaterOrEqualCounterCondition()
    {
        LoadShippedStaticData();
        MultiBuffClass infection = MultiBuffClass.FindClass("infection");
        MultiBuffClassCondition condition = infection.Conditions["c"];
        Assert.Equal(EnumMultiBuffClassConditionType.Counter_GreaterOrEqual, condition.ConditionType);
        Assert.Equal(5f, condition.Value);
        Assert.Equal(500, infection.Modifiers[0].ModifierIDuration);
        Assert.Equal("bleeding", infection.Modifiers[1].TargetBuff);
        Assert.Equal(2f, infection.Modifiers[1].ModifierValueEnd);
        Assert.Equal(EnumMultiBuffModifierType.ValueOT, MultiBuffClass.FindClass("bleeding").Modifiers[0].TypeOfModifier);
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
}
