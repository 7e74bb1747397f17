using UnityEngine;

/// <summary>The local users who leave the game, and the UI each user who joins gets.</summary>
public partial class LocalPlayerManager
{
    /// <summary>A user's player (not the primary's) leaves the world with the user, and its UI goes.</summary>
    static void HandleUserProfilesOnUserLeftGame(UserProfile profile)
    {
        LocalPlayerUI ui = LocalPlayerUI.GetUIForUser(profile);
        if (ui == null || ui == LocalPlayerUI.primaryUI)
        {
            return;
        }
        EntityPlayerLocal player = ui.entityPlayer;
        if (player != null)
        {
            ui.entityPlayer = null;
            ClearClientWithLMP(player);
        }
        Object.Destroy(ui.gameObject);
        LocalPlayersChanged();
    }

    static void HandleGameManagerOnLocalPlayerChanged(EntityPlayerLocal _player)
    {
        LocalPlayersChanged();
    }

    /// <summary>A UI root as the scene's: its XUi, its camera and UI camera, for the user and the user's input.</summary>
    static LocalPlayerUI CreateUIForUser(UserProfile _profile)
    {
        GameObject root = new GameObject("UIRoot" + _profile.playerIndex);
        new GameObject("XUi").AddComponent<XUi>().transform.SetParent(root.transform);
        root.AddComponent<Camera>();
        root.AddComponent<UICamera>();
        LocalPlayerUI ui = root.AddComponent<LocalPlayerUI>();
        ui.userProfile = _profile;
        ui.playerInput = _profile.PlayerInput;
        root.AddComponent<LocalPlayerCamera>();
        return ui;
    }
}
