using System;
using InControl;
using UnityEngine;

// UserProfile
// UserProfile class provides platform specific profiles
public abstract class UserProfile
{

    public abstract bool IsSignedInOnline { get; }

    public abstract bool IsGuest
    {
        get;
    }

    public delegate void UserProfileDelegate( UserProfile user );
    public event UserProfileDelegate OnUserJoinedGame;
    public event UserProfileDelegate OnUserLeftGame;

    public event UserProfileDelegate OnDeviceDetached;

    // IsChatRestricted
    // Many platforms provide parental control for restricting a user from chatting. This flag only reflects a
    // platform restricting chat. This does not equate to the user being muted by another user in game.
    public abstract bool ChatRestricted
    {
        get;
    }

    //
    // This is the platform nicks.
    // This can be NULL for "guest" users, so please check the external platform API for tests of null
    //
    public abstract string UserName
    {
        get;
    }

    //
    // This is the game-specific PlayerId.
    //
    public abstract string PlayerId
    {
        get;
    }

    //
    // This is the globally unique, platform specific UID. (this must not change)
    // Yes, it can be an arbitrary string - in fact always treat this and all other id's as strings.
    // Just make sure it is unique across players - but not necessarily across platforms.
    //
    public abstract string UID
    {
        get;
    }

    //
    // True if the user is signed into the platform. i.e. - can create a profile.
    //
    public abstract bool IsSignedIn
    {
        get;
    }

    //
    // Result of an online privilege check.
    //
    public enum PrivilegeResult
    {
        NoError,
        NoConnection,
        BadRequest,
        PatchRequired,
        NoPrivilege,
        NoPrivilegeUCC,
        Unknown,
    }

    //
    // Callback arguments on the main thread with a PrivilegeResult code
    //
    public abstract void CheckOnlinePrivilege(
        bool _attemptToUpsell,
        System.Action<PrivilegeResult> _callback );

    //
    // UserData
    // Created when the user first joins the game.
    //
    public UserData UserData
    {
        get;
        private set;
    }

    //
    // PlayerInput
    // The player input assigned to this user.
    //  - This value can be empty (null)
    //
    public PlayerActionsLocal PlayerInput
    {
        get;
        private set;
    }

    //
    // Platform state information
    //
    public bool HasJoinedGame
    {
        get;
        protected set;
    }

    public int playerIndex
    {
        get;
        set;
    }

    //
    //  The local input stack of this user.
    //
    public LocalPlayerInput LocalPlayerInput
    {
        get
        {
            return m_LocalPlayerInput;
        }
    }

    protected UserProfile()
    {
    }

    //
    // Assigns an inactive player input to this user and joins the game.
    //
    public virtual bool JoinGame(System.Action<UserProfileManager.ProfileLoginErrorCode> _onJoinGameFailed)
    {
        //
        // Already active.
        //
        if (PlayerInput != null)
        {
            return true;
        }

        m_OnSigninFailed    = _onJoinGameFailed;

        //
        // Allocate and Assign immediately.
        //
        var player = PlayerInputManager.Instance.GetInactivePlayer();
        // Once every local player's set is in use, a further profile gets null here.
        if (player == null)
        {
            //
            // This _shouldn't_ happen, we have one PlayerActions object per device, and
            // one device per UserProfile, but might as well be prepared
            //
            DispatchSigninFailed(UserProfileManager.ProfileLoginErrorCode.MaxUsersReached);
            return false;
        }

        //
        //  Assign player input to local user.
        //
        PlayerInput                 = player;
        m_LocalPlayerInput.Push(PlayerInput, null);

        // The early return above keeps this handler from being added twice while joined. LeaveGame
        // and FreePlayerInput remove it.
        InputManager.OnDeviceDetached  += DispatchInputManagerDeviceDetatched;

        //
        // Keep existing UserData when joining again.
        //
        if (this.UserData == null)
        {
            this.UserData = new UserData(this);
        }

        DispatchUserJoined(this);

        return true;
    }

    /// <summary>
    /// Releases the input like LeaveGame, but does not raise OnUserLeftGame or clear UserData, so
    /// HasJoinedGame stays true.
    /// </summary>
    void FreePlayerInput()
    {
        if (PlayerInput != null)
        {
            PlayerInput.SetInputDevice(null);
            PlayerInputManager.Instance.ReleasePlayer(PlayerInput);
            PlayerInput          = null;
        }

        m_LocalPlayerInput.Reset();

        InputManager.OnDeviceDetached  -= DispatchInputManagerDeviceDetatched;
    }

    //
    // Releases the player input and leaves the game. Overrides should call base.LeaveGame().
    //
    public virtual void LeaveGame()
    {
        // Removing a handler that was never added is a no-op, so this is fine when not joined.
        InputManager.OnDeviceDetached -= DispatchInputManagerDeviceDetatched;

        //
        // Release the player input back to the inactive pool.
        //
        if (PlayerInput != null)
        {
            PlayerInput.SetInputDevice(null);
            PlayerInputManager.Instance.ReleasePlayer(PlayerInput);
            PlayerInput          = null;

            //
            // Drop UserData on logout for platforms signed out users.
            //
            if (!IsSignedIn)
            {
                this.UserData = null;
            }

            // Raised only when an input was actually released, so a second LeaveGame raises
            // nothing.
            DispatchUserLeft(this);
        }

        m_LocalPlayerInput.Reset();
    }

    void DispatchInputManagerDeviceDetatched( InputDevice inputDevice )
    {
        // Reacts only to this user's device. The slot is kept and only the device is cleared, so
        // the user stays joined.
        if ( PlayerInput != null && PlayerInput.Device == inputDevice )
        {
            PlayerInput.SetInputDevice( null );

            if ( OnDeviceDetached != null )
            {
                OnDeviceDetached( this );
            }
        }
    }

    // Dispatch Event Helpers
    protected void DispatchUserJoined( UserProfile user )
    {
        // Set before raising the event so handlers see the updated state.
        HasJoinedGame = true;

        if ( OnUserJoinedGame != null )
        {
            OnUserJoinedGame( user );
        }
    }

    protected void DispatchUserLeft( UserProfile user )
    {
        HasJoinedGame = false;

        if ( OnUserLeftGame != null )
        {
            OnUserLeftGame( user );
        }
    }

    protected void DispatchSigninFailed( UserProfileManager.ProfileLoginErrorCode _reason )
    {
        if ( m_OnSigninFailed != null )
        {
            m_OnSigninFailed(_reason);
            m_OnSigninFailed = null;
        }
    }

    private LocalPlayerInput m_LocalPlayerInput = new LocalPlayerInput();

    private System.Action<UserProfileManager.ProfileLoginErrorCode> m_OnSigninFailed;
}
