using System.IO;
using UnityEngine;
using Xunit;

public class ClientTests
{
    private static UILabel Window(EnumNGUIWindow _window)
    {
        return Object.FindObjectOfType<NGUIWindowManager>().GetWindow(_window).GetComponent<UILabel>();
    }

    [Fact]
    public void ClientStartStopsAtTheLicenceCheckAndBehindItOpensTheTitleMenuAndSavesTheOptions()
    {
        TestWorld.UseTempDataPath();
        TestWorld.StartClient();
        Assert.Equal(Constants.cVersion + " build", Window(EnumNGUIWindow.Version).text);
        Assert.False(Window(EnumNGUIWindow.Loading).gameObject.activeSelf);
        Assert.True(Window(EnumNGUIWindow.AccountSteam).gameObject.activeSelf);
        Assert.Equal("[STEAMINIT] Second time init failed.", Window(EnumNGUIWindow.AccountSteam).text);
        Assert.False(Window(EnumNGUIWindow.TitleMenu).gameObject.activeSelf);
        Assert.NotNull(LocalPlayerUI.primaryUI.xui.FindWindowGroupByName("backpack"));
        TestWorld.Stop();

        TestWorld.SetPlatformSignedIn(true);
        try
        {
            TestWorld.StartClient();
            EngineLoop.RunFrame();
            Assert.True(Window(EnumNGUIWindow.TitleMenu).gameObject.activeSelf);
            Assert.False(Window(EnumNGUIWindow.AccountSteam).gameObject.activeSelf);
            Assert.Equal("Tester", GamePrefs.GetString(EnumGamePrefs.PlayerName));
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, true);
            TestWorld.Stop();
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, false);
            Assert.Contains("OptionsTempCelsius=True", File.ReadAllText(GamePrefs.UserIniPath));
        }
        finally
        {
            TestWorld.SetPlatformSignedIn(false);
            TestWorld.Stop();
        }
    }
}
