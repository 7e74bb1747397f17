/*
 * Exercises the settime console command and the blood-moon state on dedicated Flatland worlds.
 * Each test calls UseTempDataPath, starts a server through Start and moves the clock with "st". It
 * then calls world.Tick(0f) before reading BloodMoonActive or a zombie's feral flag. The save test
 * stops the server and starts it again under the same game name, so the second world has to find
 * the state written by the first.
 */
using Xunit;

public class BloodMoonTests : WorldTestClass
{
    /// <summary>
    /// Starts a dedicated server with telnet off on the Flatland world under the given game name,
    /// then returns the running World from GameManager. The restart test relies on a repeated name
    /// leading back to the same save.
    /// </summary>
    private static World Start(string _gameName)
    {
        TestWorld.StartDedicated(TestWorld.Config("TelnetEnabled", "false", "GameWorld", "Flatland", "GameName", _gameName));
        return GameManager.Instance.World;
    }

    /// <summary>
    /// Formats as "day hour:minute" without zero padding, so 14:00 on day 3 comes out as "3 14:0",
    /// as the asserts below expect.
    /// </summary>
    private static string dayTime(ulong _worldTime)
    {
        return GameUtils.WorldTimeToDays(_worldTime) + " " + GameUtils.WorldTimeToHours(_worldTime) + ":" + GameUtils.WorldTimeToMinutes(_worldTime);
    }

    [Fact]
    public void SetTimeCommandSetsTheRunningWorldsTime()
    {
        TestWorld.UseTempDataPath();
        World world = Start("SetTime");
        // The reply echoes the raw tick value that DayTimeToWorldTime gives for day 3, 14:30.
        Assert.Equal("Time set to " + GameUtils.DayTimeToWorldTime(3, 14, 30), TestWorld.Run("st 3 14 30"));
        Assert.Equal("3 14:30", dayTime(world.worldTime));
        TestWorld.Run("st 3 14");
        Assert.Equal("3 14:0", dayTime(world.worldTime));
        // The keywords land on fixed days whatever the current day is: from day 3, "noon" gives "1
        // 12:0" and "midnight" gives "2 0:0".
        TestWorld.Run("st noon");
        Assert.Equal("1 12:0", dayTime(world.worldTime));
        TestWorld.Run("settime midnight");
        Assert.Equal("2 0:0", dayTime(world.worldTime));
        // A single number is taken as a raw world time in ticks, not as a day.
        TestWorld.Run("st 100000");
        Assert.Equal(100000UL, world.worldTime);
        // An unknown word, four arguments, a negative minute and a negative hour are each
        // rejected; the last assert shows that none of them moved the time away from 100000.
        Assert.Equal("The parameter is not valid: 'soon'", TestWorld.Run("st soon"));
        Assert.Equal("Wrong number of arguments, expected 1, 2 or 3, found 4.", TestWorld.Run("st 3 14 0 0"));
        Assert.Contains("'minutes'", TestWorld.Run("st 3 14 -1"));
        Assert.Contains("hour", TestWorld.Run("st 3 -1 0"));
        Assert.Equal(100000UL, world.worldTime);
    }

    [Fact]
    public void BloodMoonNightIsBackAfterSaveAndANewStart()
    {
        TestWorld.UseTempDataPath();
        World world = Start("BloodMoon");
        // An arbitrary value, checked after the restart to show that the wandering-horde component
        // is saved and loaded along with the blood-moon state.
        world.aiDirector.GetComponent<AIDirectorWanderingHordeComponent>().NextFeralHordeTime = 123456;
        // Day 8 at 2:00 is expected to fall inside a blood-moon night; the Tick is what makes the
        // flag reflect the new time.
        TestWorld.Run("st 8 2 0");
        world.Tick(0f);
        Assert.True(world.aiDirector.BloodMoonComponent.BloodMoonActive);
        TestWorld.Stop();

        world = Start("BloodMoon");
        world.Tick(0f);
        Assert.True(world.aiDirector.BloodMoonComponent.BloodMoonActive);
        Assert.Equal(123456UL, world.aiDirector.GetComponent<AIDirectorWanderingHordeComponent>().NextFeralHordeTime);
        // Day 8 at 4:00 is expected to fall outside the night, so the flag must turn false after
        // the next Tick.
        TestWorld.Run("st 8 4 0");
        world.Tick(0f);
        Assert.False(world.aiDirector.BloodMoonComponent.BloodMoonActive);
    }

    [Fact]
    public void SeekingFromOneBloodMoonNightToTheNextKeepsEnemiesFeral()
    {
        TestWorld.UseTempDataPath();
        World world = Start("BloodMoonSeek");
        EntityEnemy zombie = (EntityEnemy)EntityFactory.CreateEntity(EntityClass.FromString("zombieBoe"), new UnityEngine.Vector3(8.5f, 60f, 0.5f));
        world.SpawnEntityInWorld(zombie);
        TestWorld.Run("st 8 2 0");
        world.Tick(0f);
        Assert.True(zombie.isFeral);
        // Jumps straight to the next blood-moon night on day 15 without passing through daytime;
        // the zombie set feral on day 8 must still be feral.
        TestWorld.Run("st 15 2 0");
        world.Tick(0f);
        Assert.True(world.aiDirector.BloodMoonComponent.BloodMoonActive);
        Assert.True(zombie.isFeral);
    }
}
