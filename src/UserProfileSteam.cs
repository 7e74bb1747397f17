using System;

/// <summary>
/// The profile of the user signed in on the platform: its name and ids are those the platform's
/// login stored in the settings. Signed in once the login succeeded.
/// </summary>
public class UserProfileSteam : UserProfile
{
	public override bool IsSignedIn
	{
		get
		{
			return Steam.ApiStatus == Steam.EInitResult.OK;
		}
	}

	public override bool IsSignedInOnline
	{
		get
		{
			return this.IsSignedIn;
		}
	}

	public override bool IsGuest
	{
		get
		{
			return false;
		}
	}

	public override bool ChatRestricted
	{
		get
		{
			return false;
		}
	}

	public override string UserName
	{
		get
		{
			return GamePrefs.GetString(EnumGamePrefs.PlayerName);
		}
	}

	public override string PlayerId
	{
		get
		{
			return GamePrefs.GetString(EnumGamePrefs.PlayerId);
		}
	}

	public override string UID
	{
		get
		{
			return GamePrefs.GetString(EnumGamePrefs.PlayerLoginNameID);
		}
	}

	public override void CheckOnlinePrivilege(bool _attemptToUpsell, Action<UserProfile.PrivilegeResult> _callback)
	{
		_callback(this.IsSignedInOnline ? UserProfile.PrivilegeResult.NoError : UserProfile.PrivilegeResult.NoConnection);
	}
}
