/*
 * Supplies the text for a player statistics window's UI bindings and refreshes it while the window
 * is shown. OnOpen takes the local player entity from the owning UI and marks the window dirty.
 * Update then refreshes the bindings at most once every quarter second. GetBindingValue answers
 * each binding by field name, using a static name-to-index table shared by all instances: it
 * either formats one of the player's stats read through XUiM_Player or returns a localized label.
 */
using System.Collections.Generic;
using UnityEngine;

public class XUiC_PlayerStatsWindow : XUiController {
    /// <summary>
    /// Set in OnOpen. While it is null, every stat binding yields an empty string, but the label
    /// bindings still resolve.
    /// </summary>
    private EntityPlayer player;
    /// <summary>
    /// Game time (Time.time) before which Update skips refreshing. It starts at zero, so the first
    /// visible Update refreshes at once.
    /// </summary>
    private float nextUpdateTime;
    /// <summary>
    /// Static and built on the first lookup, so every window instance shares one table. It maps
    /// each binding field name to the case number that GetBindingValue switches on.
    /// </summary>
    private static Dictionary<string, int> bindingIndices;

    public XUiC_PlayerStatsWindow() {
    }
    public override void Init() {
        base.Init();
    }

    /// <summary>
    /// Returns true and sets value only for the field names in the table. For any other name, or a
    /// null name, it returns false and leaves value as it was.
    /// </summary>
    public override bool GetBindingValue(ref string value, BindingItem binding) {
        string fieldName = binding.FieldName;
        if (fieldName != null) {
            if (bindingIndices == null) {
                // The capacity of 26 equals the number of entries, indices 0 through 25, and each
                // index has a matching case below.
                bindingIndices = new Dictionary<string, int>(26)
                {
                    {
                        A.US.ZZ(277060),
                        0
                    },
                    {
                        A.US.ZZ(277089),
                        1
                    },
                    {
                        A.US.ZZ(278583),
                        2
                    },
                    {
                        A.US.ZZ(278608),
                        3
                    },
                    {
                        A.US.ZZ(278643),
                        4
                    },
                    {
                        A.US.ZZ(278664),
                        5
                    },
                    {
                        A.US.ZZ(278695),
                        6
                    },
                    {
                        A.US.ZZ(278724),
                        7
                    },
                    {
                        A.US.ZZ(278761),
                        8
                    },
                    {
                        A.US.ZZ(278808),
                        9
                    },
                    {
                        A.US.ZZ(278831),
                        10
                    },
                    {
                        A.US.ZZ(278864),
                        11
                    },
                    {
                        A.US.ZZ(278895),
                        12
                    },
                    {
                        A.US.ZZ(278930),
                        13
                    },
                    {
                        A.US.ZZ(278975),
                        14
                    },
                    {
                        A.US.ZZ(279004),
                        15
                    },
                    {
                        A.US.ZZ(279043),
                        16
                    },
                    {
                        A.US.ZZ(279074),
                        17
                    },
                    {
                        A.US.ZZ(279115),
                        18
                    },
                    {
                        A.US.ZZ(279138),
                        19
                    },
                    {
                        A.US.ZZ(279171),
                        20
                    },
                    {
                        A.US.ZZ(279202),
                        21
                    },
                    {
                        A.US.ZZ(279231),
                        22
                    },
                    {
                        A.US.ZZ(279270),
                        23
                    },
                    {
                        A.US.ZZ(279307),
                        24
                    },
                    {
                        A.US.ZZ(279342),
                        25
                    }
                };
            }
            // A name missing from the table skips the switch and falls through to return false.
            if (bindingIndices.TryGetValue(fieldName, out var index)) {
                switch (index) {
                    case 0:
                        // Stat cases check player for null on their own, so a binding refreshed
                        // before OnOpen shows empty text instead of throwing.
                        value = (player != null) ? XUiM_Player.GetCoreTemp(player).ToString() : string.Empty;
                        return true;
                    case 1:
                        // Label cases call Localization.Get with an empty second argument and
                        // never read player, so they resolve even with no player.
                        value = Localization.Get(A.US.ZZ(277237), string.Empty);
                        return true;
                    case 2:
                        value = (player != null) ? XUiM_Player.GetDeaths(player).ToString() : string.Empty;
                        return true;
                    case 3:
                        value = Localization.Get(A.US.ZZ(279387), string.Empty);
                        return true;
                    case 4:
                        // Food and water (case 18) are formatted with the same format string
                        // through the culture-invariant extension, so the text does not change
                        // with the system locale.
                        value = (player != null) ? XUiM_Player.GetFood(player).ToCultureInvariantString(A.US.ZZ(95718)) : string.Empty;
                        return true;
                    case 5:
                        value = Localization.Get(A.US.ZZ(279406), string.Empty);
                        return true;
                    case 6:
                        // Percent values use the culture-invariant conversion with no format
                        // string. Counts such as deaths and kills use plain ToString.
                        value = (player != null) ? XUiM_Player.GetFoodPercent(player).ToCultureInvariantString() : string.Empty;
                        return true;
                    case 7:
                        value = (player != null) ? XUiM_Player.GetItemsCrafted(player).ToString() : string.Empty;
                        return true;
                    case 8:
                        value = Localization.Get(A.US.ZZ(279421), string.Empty);
                        return true;
                    case 9:
                        value = (player != null) ? XUiM_Player.GetLevel(player).ToString() : string.Empty;
                        return true;
                    case 10:
                        value = Localization.Get(A.US.ZZ(279452), string.Empty);
                        return true;
                    case 11:
                        value = (player != null) ? XUiM_Player.GetLevelPercent(player).ToCultureInvariantString() : string.Empty;
                        return true;
                    case 12:
                        value = (player != null) ? XUiM_Player.GetLongestLife(player).ToString() : string.Empty;
                        return true;
                    case 13:
                        value = Localization.Get(A.US.ZZ(279469), string.Empty);
                        return true;
                    case 14:
                        value = (player != null) ? XUiM_Player.GetPlayerKills(player).ToString() : string.Empty;
                        return true;
                    case 15:
                        value = Localization.Get(A.US.ZZ(279498), string.Empty);
                        return true;
                    case 16:
                        value = (player != null) ? XUiM_Player.GetKMTraveled(player).ToString() : string.Empty;
                        return true;
                    case 17:
                        value = Localization.Get(A.US.ZZ(279527), string.Empty);
                        return true;
                    case 18:
                        value = (player != null) ? XUiM_Player.GetWater(player).ToCultureInvariantString(A.US.ZZ(95718)) : string.Empty;
                        return true;
                    case 19:
                        value = Localization.Get(A.US.ZZ(279556), string.Empty);
                        return true;
                    case 20:
                        value = (player != null) ? XUiM_Player.GetWaterPercent(player).ToCultureInvariantString() : string.Empty;
                        return true;
                    case 21:
                        value = (player != null) ? XUiM_Player.GetWellness(player).ToString() : string.Empty;
                        return true;
                    case 22:
                        value = Localization.Get(A.US.ZZ(279573), string.Empty);
                        return true;
                    case 23:
                        value = (player != null) ? XUiM_Player.GetWellnessPercent(player).ToCultureInvariantString() : string.Empty;
                        return true;
                    case 24:
                        value = (player != null) ? XUiM_Player.GetZombieKills(player).ToString() : string.Empty;
                        return true;
                    case 25:
                        value = Localization.Get(A.US.ZZ(279596), string.Empty);
                        return true;
                }
            }
        }
        // Reached for a null field name or a name not found in the table, so another handler gets
        // the chance to supply the value.
        return false;
    }

    public override void Update(float _dt) {
        // Refreshing is throttled to game time. For example, if Time.time is 10.1 and
        // nextUpdateTime is 10.0, the window refreshes and sets the next time to 10.35, and every
        // frame until then skips the block. A hidden window never refreshes.
        if (ViewComponent.IsVisible && Time.time > nextUpdateTime) {
            nextUpdateTime = Time.time + 0.25f;
            // The current dirty flag is passed along before it is cleared, so the first refresh
            // after OnOpen gets true and later ones get false.
            RefreshBindings(IsDirty);
            // The flag is cleared only inside the throttled block, so a dirty mark set between
            // refreshes survives until the next one.
            if (IsDirty) {
                IsDirty = false;
            }
        }
        // base.Update runs every frame, whether or not this frame refreshed the bindings.
        base.Update(_dt);
    }

    public override void OnOpen() {
        base.OnOpen();
        // Marks the window dirty so that the first throttled refresh after opening passes true to
        // RefreshBindings.
        IsDirty = true;
        // The player is read again on each open, and nothing here clears it on close. Stat
        // bindings read this entity until the next OnOpen.
        player = xui.playerUI.entityPlayer;
    }
}
