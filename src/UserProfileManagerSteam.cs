using System;
using InControl;

/// <summary>
/// The platform's profile manager: one profile, the platform's user, which signs in with the
/// device in use when the manager starts and joins the game as the primary user.
/// </summary>
public class UserProfileManagerSteam : UserProfileManager<UserProfileManagerSteam>
{
	protected override void singletonCreated()
	{
		this.RequestUserSignIn(InputManager.ActiveDevice, true, null);
	}

	protected override void RequestUserSignIn(InputDevice device, bool isPrimarySignin, Action<UserProfileManager.ProfileLoginErrorCode> _onUserSigninFailed)
	{
		UserProfile user = this.AddUserProfile(new UserProfileSteam());
		if (user.JoinGame(_onUserSigninFailed))
		{
			user.PlayerInput.SetInputDevice(device);
		}
	}
}
