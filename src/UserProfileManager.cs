using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

using InControl;
using UnityEngine;

public abstract class UserProfileManager : SingletonMonoBehaviour<UserProfileManager>
{
    private Coroutine m_PerfectHandCoroutine;

    //
    //  Users whose disconnect popup is pending.
    //
    protected List<UserProfile> disconnectedUsers;

    //
    // These users and controllers were dropped while the disconnect popup was shown and should be added or closed when the
    // popup is closed via the OnClosePopup via the popup window
    //
    protected List<UserProfile> queuedDisconnectedUsers;
    protected List<InputDevice> queuedDisconnectedControllers;

    protected System.Action<ProfileLoginErrorCode> OnSigninFailed;

    public delegate void UserConnectionDelegate(UserProfile user);
    public event UserConnectionDelegate OnUserJoinedGame;
    public event UserConnectionDelegate OnUserLeftGame;
    public event UserConnectionDelegate OnUserCancelledSignIn;

    public delegate void UserSignInErrorDelegate( ProfileLoginErrorCode errorCode );
    public event UserSignInErrorDelegate OnUserSignInError;

    //
    //  Exposes all UserProfiles
    //
    public ReadOnlyCollection<UserProfile> UserProfiles
    {
        get;
        private set;
    }

    //
    // This is the first user who joined the game
    //
    public UserProfile PrimaryUser
    {
        get;
        private set;
    }

    //
    // Exposes all Active UserProfiles
    //
    public ReadOnlyCollection<UserProfile> ActiveUsers
    {
        get;
        private set;
    }

    public bool BlockDisconnectPopup
    {
        get;
        set;
    }

    protected bool disconnectPopupShownInGame;
    protected bool disconnectPopupShownInFrontend;

    // If a platform gets back a patch required error we set this to true since we will need to do
    // this server side
    public bool PatchRequired
    {
        get;
        set;
    }

    protected abstract void RequestUserSignIn(
        InputDevice device,
        bool isPrimarySignin,
        System.Action<ProfileLoginErrorCode> _onUserSigninFailed);

    // True while while we are requesting a user sign through the platgorm SDK
    public bool IsRequestingSignin
    {
        get;
        protected set;
    }

    // True when we are showing the player they are a guest. This is a popup that is managed
    // by the signin popop code but you can check for it
    public bool IsShowingGuestPopup
    {
        get;
        protected set;
    }

    //
    //  This is where the global user entries are added.
    //
    protected virtual UserProfile AddUserProfile(UserProfile user)
    {
        // Duplicates are ignored so the handlers are subscribed once per profile. A second
        // subscription would run DispatchUserJoined twice and list the user twice in ActiveUsers.
        if (!m_UserProfiles.Contains(user))
        {
            m_UserProfiles.Add(user);

            user.OnUserJoinedGame += DispatchUserJoined;
            user.OnUserLeftGame   += DispatchUserLeft;
        }

        return user;
    }

    protected UserProfileManager()
    {
    }

    protected override void Awake()
    {
        IsPersistant = true;

        UserProfiles = new ReadOnlyCollection<UserProfile>( m_UserProfiles );
        ActiveUsers = new ReadOnlyCollection<UserProfile>( m_ActiveUsers );

        // initial state
        BlockDisconnectPopup = false;

        // disconnect popup state
        disconnectedUsers = new List<UserProfile>();
        queuedDisconnectedUsers = new List<UserProfile>();
        queuedDisconnectedControllers = new List<InputDevice>();

        PatchRequired = false;

        // call parent awake
        base.Awake();
    }

    //
    // Handlers for the events raised by the user profiles
    //
    protected void DispatchUserJoined( UserProfile user )
    {
        // Set by the first join only, and not cleared here when that user leaves.
        if (PrimaryUser == null)
        {
            PrimaryUser = user;
        }

        // There is no duplicate check here; this relies on UserProfile.JoinGame returning early
        // for a user who is already joined.
        m_ActiveUsers.Add(user);

        if ( OnUserJoinedGame != null )
        {
            OnUserJoinedGame( user );
        }

        Log.Out("Dispatched OnJoinGame for user: " + user.UserName);
    }

    protected void DispatchUserLeft( UserProfile user )
    {
        bool wasActive = m_ActiveUsers.Remove(user);

        // The user is removed from the pending disconnects even when it was not in ActiveUsers.
        if (disconnectedUsers.Contains(user))
        {
            bool wasRemoved = disconnectedUsers.Remove(user);

            if (disconnectPopupShownInGame)
            {
                LocalPlayerUI playerUI = LocalPlayerUI.GetUIForUser(user);

                // Only the in-game window is closed here; the frontend popup flag is just reset
                // below.
                if (playerUI != null)
                    playerUI.windowManager.Close("winDisconnect");
            }

            // The popup flags reset only when the last pending user leaves.
            if (disconnectedUsers.Count == 0)
            {
                disconnectPopupShownInFrontend = false;
                disconnectPopupShownInGame     = false;
            }
        }

        if ( OnUserLeftGame != null )
        {
            OnUserLeftGame( user );
        }

        Log.Out("Dispatched OnLeaveGame for user: " + user.UserName);
    }

    protected void DispatchUserCancelledSignIn()
    {
        //
        //  No UserProfile exists for a cancelled sign-in, so null is passed.
        //
        if (OnUserCancelledSignIn != null)
        {
            OnUserCancelledSignIn(null );
        }
    }

    protected void DispatchUserSignInError(ProfileLoginErrorCode errorCode)
    {
        // Any sign-in error ends the requesting state before handlers run.
        IsRequestingSignin = false;

        if (OnUserSignInError != null)
        {
            OnUserSignInError(errorCode);
        }
    }

    public enum ProfileLoginErrorCode
    {
        /// <summary>
        /// Unspecified error
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// For UCC - the network returned and they cannot access the service
        /// </summary>
        AgeRestricted,

        /// <summary>
        /// The user has no xbox live account and can only play in guest mode
        /// </summary>
        NoOnlineAccountFound,

        /// <summary>
        /// There is not enough space to save game data
        /// </summary>
        SaveDataNoSpace,

        /// <summary>
        /// The player chose to continue as guest and does not want to create a live account to save game data
        /// </summary>
        Canceled,

        /// <summary>
        /// Raised by UserProfile.JoinGame when no inactive player input is left.
        /// </summary>
        MaxUsersReached
    }

    private List<UserProfile> m_ActiveUsers = new List<UserProfile>();
    private List<UserProfile> m_UserProfiles = new List<UserProfile>();
}

//
// Base for platform-specific profile managers; Init creates the singleton object.
//
public abstract class UserProfileManager<T> : UserProfileManager where T : UserProfileManager
{
    //
    // Derive from UserProfileManager<UserPlatformManager> to create your singleton
    //
    protected UserProfileManager()
    {
    }

    /// <summary>
    /// Checks the base singleton, so any existing UserProfileManager subclass prevents creating T.
    /// A fresh object is always made rather than looked up by name.
    /// </summary>
    public static void Init()
    {
        if (!SingletonMonoBehaviour<UserProfileManager>.Instance)
        {
            Log.Out("Initializing UserProfileManager");

            var managerObject = new GameObject("UserProfileManager");
            var control = managerObject.AddComponent<T>();
        }
    }
}
