/*
 * Starts the client front end and checks its NGUI windows, the gating of the title menu on
 * platform sign-in, the local game start and the local user profile slots. Window finds the
 * scene's NGUIWindowManager and returns the UILabel of the requested window. Tests that switch
 * sign-in on with SetPlatformSignedIn switch it off again and stop in finally blocks, so the flag
 * does not carry into later tests.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ClientTests : WorldTestClass
{
    /// <summary>
    /// Uses the first NGUIWindowManager found in the scene and reads the UILabel component on the
    /// chosen window.
    /// </summary>
    private static UILabel Window(EnumNGUIWindow _window)
    {
        return Object.FindObjectOfType<NGUIWindowManager>().GetWindow(_window).GetComponent<UILabel>();
    }

    [Fact]
    public void ClientStartStopsAtTheLicenceCheckAndBehindItOpensTheTitleMenuAndSavesTheOptions()
    {
        // Not signed in: the start halts at the account window showing the init failure, and the
        // title menu stays hidden, but the XUi backpack group already exists.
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
            // One frame is run before the title menu is expected to be open.
            EngineLoop.RunFrame();
            Assert.True(Window(EnumNGUIWindow.TitleMenu).gameObject.activeSelf);
            Assert.False(Window(EnumNGUIWindow.AccountSteam).gameObject.activeSelf);
            Assert.Equal("Tester", GamePrefs.GetString(EnumGamePrefs.PlayerName));
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, true);
            TestWorld.Stop();
            // The in-memory pref is flipped back after Stop, yet the ini still holds True. This
            // shows that Stop wrote the prefs and the later Set did not.
            GamePrefs.Set(EnumGamePrefs.OptionsTempCelsius, false);
            Assert.Contains("OptionsTempCelsius=True", File.ReadAllText(GamePrefs.UserIniPath));
        }
        finally
        {
            TestWorld.SetPlatformSignedIn(false);
            TestWorld.Stop();
        }
    }

    [Fact]
    public void LocalGameSpawnsTheLocalPlayerThroughTheEnterPathOnlyWithAnAcceptedTicket()
    {
        try
        {
            EntityPlayerLocal player = LocalGame.Start();
            Assert.NotNull(player);
            Assert.Same(player, GameManager.Instance.World.GetLocalPlayer());
            // A local game spawns its player without any entry in the connection manager's client
            // list, and the XUi toolbelt is the player's own inventory.
            Assert.Empty(ConnectionManager.Instance.Clients.List);
            Assert.Same(LocalGame.Xui.PlayerInventory.Toolbelt, player.inventory);
            LocalGame.Stop();

            TestWorld.SetPlatformSignedIn(true);
            // Sets the private static acceptsTickets field to false through reflection, so the
            // server refuses the ticket; after a frame, no local player may exist.
            typeof(Steamworks.SteamGameServer).GetField("acceptsTickets", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            TestWorld.StartClient();
            Assert.Equal(NetworkConnectionError.NoError, Steam.Network.StartServers(string.Empty));
            EngineLoop.RunFrame();
            Assert.Null(GameManager.Instance.World.GetLocalPlayer());
        }
        finally
        {
            LocalGame.Stop();
        }
    }

    [Fact]
    public void PrimaryUserJoinsWithAnInputSetAndTheManagerKeepsTheActiveUsers()
    {
        TestWorld.UseTempDataPath();
        TestWorld.StartClient();
        UserProfileManager manager = SingletonMonoBehaviour<UserProfileManager>.Instance;
        UserProfile primary = manager.PrimaryUser;
        Assert.NotNull(primary.PlayerInput);
        Assert.Same(primary.PlayerInput, LocalPlayerUI.primaryUI.playerInput);
        Assert.True(primary.JoinGame(null));
        Assert.Equal(new[] { primary }, manager.ActiveUsers);

        // Starts as Unknown so the assert can tell that the callback actually overwrote it.
        UserProfileManager.ProfileLoginErrorCode failure = UserProfileManager.ProfileLoginErrorCode.Unknown;
        // Together with the primary, these new profiles fill all MAX_LOCAL_PLAYER_COUNT slots, so
        // one more join must fail and report MaxUsersReached through the callback.
        for (int i = 1; i < LocalPlayerManager.MAX_LOCAL_PLAYER_COUNT; i++)
        {
            Assert.True(new UserProfileSteam().JoinGame(null));
        }
        Assert.False(new UserProfileSteam().JoinGame(_code => failure = _code));
        Assert.Equal(UserProfileManager.ProfileLoginErrorCode.MaxUsersReached, failure);

        // After the primary leaves, ActiveUsers is expected to be empty and its PlayerInput
        // cleared.
        primary.LeaveGame();
        Assert.Empty(manager.ActiveUsers);
        Assert.Null(primary.PlayerInput);
    }
}
