using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using InControl;
using UnityEngine;

/// <summary>
///   Singleton script object which configures all available input devices as input sources.
/// </summary>
public partial class PlayerInputManager : MonoBehaviour
{
    //
    //  Constants
    //   

    //
    //  Maximum supported number of players: one action set for each local player there may be.
    //
    public const uint cMaxPlayers = 4;
    

    /// <summary>
    /// Creates the "PlayerInputManager" object only if none exists, and only a newly created one
    /// gets DontDestroyOnLoad. CustomInControlManager is added before PlayerInputManager, whose
    /// Awake then runs. Once Instance is set, calling this again does nothing.
    /// </summary>
    public static void Init()
    {
        if (!Instance)
        {
            Log.Out("Initializing PlayerInputManager");

            var managerObject = GameObject.Find("PlayerInputManager");
            if (managerObject == null)
            {
                managerObject = new GameObject("PlayerInputManager");
                DontDestroyOnLoad(managerObject);
            }
            
            var control = managerObject.GetComponent<CustomInControlManager>();
            if (control == null)
            {
                control = managerObject.AddComponent<CustomInControlManager>();
            }

            //  Attach and configure me
            managerObject.AddComponent<PlayerInputManager>();
        }
    }

    public static PlayerInputManager Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        // A second instance leaves Instance unchanged and returns before building any lists, so
        // its collections stay null.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            return;
        }

        //  Install all actions
        PlayerActionsGlobal.Init();

        //
        //  0 index of ActionSets must have the global actions.
        //
        m_ActionSets.Add(PlayerActionsGlobal.Instance);

        // One player per possible local player, with ids 0 to cMaxPlayers - 1.
        for (uint i = 0; i < cMaxPlayers; i++)
        {
            m_Players.Add(new PlayerActionsLocal(i));
        }

        for (int p = 0; p < m_Players.Count; p++)
        {
            var player = m_Players[p];

            // Players start inactive in PlayerId order, which ReleasePlayer keeps.
            m_Inactive.Add(player);

            // Each player adds three sets after the global set at 0: player 0's at 1 to 3, player
            // 1's at 4 to 6, and so on.
            m_ActionSets.Add(player);
            m_ActionSets.Add(player.GUIActions);
            m_ActionSets.Add(player.PermanentActions);
        }

        // The ReadOnlyCollection wrappers view the live lists, so later changes to m_Active show
        // up in ActivePlayers without rebuilding.
        PlayerList = new ReadOnlyCollection<PlayerActionsLocal>(m_Players);
        ActivePlayers = new ReadOnlyCollection<PlayerActionsLocal>(m_Active);
        ActionSets = new ReadOnlyCollection<PlayerActionSet>(m_ActionSets);
    }

    #region Public Members

    /// <summary>
    /// Returns the first joystick whose JoystickId matches, or null if none does.
    /// </summary>
    public static UnityInputDevice FindJoystickById(uint joystickId)
    {
        foreach (var stick in Joysticks)
        {
            //  Match port index
            if (stick.JoystickId == joystickId)
            {
                return stick;
            }
        }

        return null;
    }

    //
    //  Exposes all local players.
    //  
    public ReadOnlyCollection<PlayerActionsLocal> PlayerList
    {
        get;
        private set;
    }

    //
    //  All installed action sets: the global set first, then each player's own, GUI and permanent sets.
    //  
    public ReadOnlyCollection<PlayerActionSet> ActionSets
    {
        get;
        private set;
    }

    //
    //  Returns the device of the enabled action set whose input type changed most recently,
    //  if that input came from a device binding. Otherwise returns InputDevice.Null.
    //
    public InputDevice LastActiveInputDevice( PlayerActionsLocal actions = null )
    {
        //  Find which action set changed its input type most recently
        var recent = (ulong)0;
        PlayerActionSet set = null;

        // recent starts at 0, so a set whose tick is still 0 is never picked. Because the test is
        // strictly greater, a tie goes to the earlier set.
        if ( actions == null )
        {
            // Search all of them
            for (var i=0; i < ActionSets.Count; ++i)
            {
                if (ActionSets[i].Enabled)
                {
                    if (ActionSets[i].LastInputTypeChangedTick > recent)
                    {
                        set = ActionSets[i];
                        recent = ActionSets[i].LastInputTypeChangedTick;
                    }
                }
            }
        }
        else
        {
            for ( var setIndex = 0; setIndex < actions.PlayerActionSets.Length; ++setIndex )
            {
                if ( actions.PlayerActionSets[ setIndex ].Enabled )
                {
                    if ( actions.PlayerActionSets[ setIndex ].LastInputTypeChangedTick > recent )
                    {
                        set = actions.PlayerActionSets[ setIndex ];
                        recent = actions.PlayerActionSets[ setIndex ].LastInputTypeChangedTick;
                    }
                }
            }
        }

        if ( set != null && set.LastInputType == BindingSourceType.DeviceBindingSource )
        {
            // A set with no device of its own falls back to InControl's active device.
            return set.Device ?? InputManager.ActiveDevice;
        }


        return InputDevice.Null;
    }

    //
    //  Takes the first inactive player and marks it active. Returns null if none is left.
    //
    public PlayerActionsLocal GetInactivePlayer()
    {
        if (m_Inactive.Count == 0)
        {
            return null;
        }

        var player = m_Inactive[0];
        m_Inactive.RemoveAt(0);
        m_Active.Add(player);

        return player;
    }

    //
    //  This releases a PlayerActionsLocal that is returning to the pool of available objects.
    //
    public void ReleasePlayer(PlayerActionsLocal playerInput)
    {
        // Releasing a player that is already inactive is a no-op, so a double release cannot
        // duplicate it in the pool.
        if (m_Inactive.Contains(playerInput))
        {
            return;
        }

        m_Active.Remove(playerInput);
        // The device is cleared first so a pooled player never keeps a controller.
        playerInput.SetInputDevice(null);

        //  Keep the inactive list ordered by PlayerId.
        for (var i = 0; i < m_Inactive.Count; i++)
        {
            if (m_Inactive[i].PlayerId > playerInput.PlayerId)
            {
                m_Inactive.Insert(i, playerInput);
                return;
            }
        }

        //  It belongs at the end of the List.
        m_Inactive.Add(playerInput);
    }

    //
    //  Exposes all local PlayerActions that are active or in-use.
    //
    public ReadOnlyCollection<PlayerActionsLocal> ActivePlayers
    {
        get;
        private set;
    }

    public bool IsMaxPlayersReached
    {
        get
        {
            // True once every player's set has been handed out.
            return ActivePlayers.Count == m_Players.Count;
        }
    }

    //
    //  Just gives you the PlayerActionsLocal for the last active controller. Can be null.
    //
    public PlayerActionsLocal ActivePlayer
    {
        get
        {
            // Null when the active device belongs to no player.
            return GetPlayerFromInput( InputManager.ActiveDevice );
        }
    }

    //
    //  The first player in the list, or null if there is none.
    //
    public PlayerActionsLocal PrimaryPlayer
    {
        get
        {
            return PlayerList.Count > 0 ? PlayerList[0] : null;
        }
    }

    public PlayerActionsLocal GetPlayer( uint playerID)
    {
        // playerID is unsigned, so only ids past the end return null.
        if (playerID >= m_Players.Count)
        {
            return null;
        }

        return m_Players[(int)playerID];
    }

    public PlayerActionsLocal GetPlayerFromInput( InputDevice inputDevice)
    {
        for (int i = m_Players.Count, n = 0; n < i; ++n)
        {
            var player = m_Players[n];
            if (player.Device == inputDevice)
            {
                return player;
            }
        }

        return null;
    }

    public PlayerActionsLocal GetPlayerFromJoystickId( int joystickId )
    {
        // Map a given joystick to one of several UnityInputDevice possibilities
        for (int i = m_Players.Count, n = 0; n < i; n++)
        {
            var player = m_Players[n];
            // Devices that are not UnityInputDevice are skipped.
            if (player.Device is UnityInputDevice)
            {
                if ((player.Device as UnityInputDevice).JoystickId == joystickId)
                {
                    return player;
                }
            }
        }

        return null;
    }

    #endregion PUBLIC

    #region Private

    //
    // Holds all of the player action instances for all of the players
    //
    private List<PlayerActionsLocal> m_Players = new List<PlayerActionsLocal>();

    // Holds the global action set and every player's action sets
    private List<PlayerActionSet> m_ActionSets = new List<PlayerActionSet>();

    //
    //  Players waiting to be assigned and players in use.
    //
    private List<PlayerActionsLocal> m_Inactive = new List<PlayerActionsLocal>();
    private List<PlayerActionsLocal> m_Active = new List<PlayerActionsLocal>();

    #endregion PRIVATE
}
