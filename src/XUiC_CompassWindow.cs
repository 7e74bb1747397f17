/*
 * Draws a compass strip that scrolls with the camera and places up to 50 pooled waypoint icons on
 * it for the local player. It also supplies day and clock values to the window's bindings. Init
 * caches the compass texture's UV rect and builds a pool of 50 hidden sprites. On every frame
 * Update shifts the texture's UV x by the camera yaw and passes each map-object category to
 * AddToRadar, which fills pool slots in order through a shared index. Update then hides the slots
 * left unused and refreshes the bindings every 0.25 seconds, which GetBindingValue answers. OnOpen
 * closes playerInfoWindow if it is open.
 */
using System;
using UnityEngine;

public class XUiC_CompassWindow : XUiController {
    /// <summary>
    /// Converts yaw in degrees into a fraction of the texture width, so a full 360° turn moves the
    /// UV by exactly 1.0; for example 90° gives 0.25.
    /// </summary>
    private const float DEGREETOUV = 0.0027777778f;

    private XUiV_Texture compassTextureView;

    /// <summary>
    /// Width, height and y of the compass UV rect, read once in Init so that Update only has to
    /// change x.
    /// </summary>
    private float uvW;
    private float uvH;
    private float uvY;

    /// <summary>
    /// Time.time after which the bindings may refresh again.
    /// </summary>
    private float updateTimer;

    /// <summary>
    /// Sprite pool that AddToRadar fills from index 0 upward on each frame; Update clears every
    /// slot past the last one used.
    /// </summary>
    public System.Collections.Generic.List<UISprite> waypointSpriteList = new System.Collections.Generic.List<UISprite>();

    /// <summary>
    /// Static, so every instance shares it and the most recent Init decides its value.
    /// </summary>
    public static string ID = string.Empty;
    /// <summary>
    /// Base U offset that the scaled yaw is added to, so at yaw 0 the UV rect starts at 0.375.
    /// </summary>
    private float uvX = 0.375f;
    private EntityPlayerLocal m_Player;

    /// <summary>
    /// Built lazily on first use and shared by all instances; it maps each binding field name to a
    /// case in GetBindingValue.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> XUiC_CompassWindowNameIndices;

    public EntityPlayerLocal localPlayer {
        get {
            return m_Player;
        }
        internal set {
            m_Player = value;
        }
    }

    /// <summary>
    /// Must run before Update, which relies on compassTextureView and on the sprite pool built
    /// here.
    /// </summary>
    public override void Init() {
        base.Init();
        ID = WindowGroup.ID;

        compassTextureView = (XUiV_Texture)GetChildById("compassTexture").ViewComponent;

        uvW = compassTextureView.UVRect.width;
        uvH = compassTextureView.UVRect.height;
        uvY = compassTextureView.UVRect.y;

        // Builds 50 sprites parented to this window, each drawn at layer 12 and depth 12 with a
        // centre pivot. They start as Color.clear, so they stay invisible until AddToRadar gives
        // them a colour.
        for (int i = 0; i < 50; ++i) {
            GameObject go = new GameObject();
            go.transform.parent = ViewComponent.UiTransform;
            waypointSpriteList.Add(go.AddComponent<UISprite>());
            waypointSpriteList[waypointSpriteList.Count - 1].atlas = xui.Atlases[0];
            waypointSpriteList[waypointSpriteList.Count - 1].transform.localScale = Vector3.one;
            waypointSpriteList[waypointSpriteList.Count - 1].spriteName = "ui_map_waypoint";
            waypointSpriteList[waypointSpriteList.Count - 1].SetDimensions(20, 20);
            waypointSpriteList[waypointSpriteList.Count - 1].color = Color.clear;
            waypointSpriteList[waypointSpriteList.Count - 1].pivot = UIWidget.Pivot.Center;
            waypointSpriteList[waypointSpriteList.Count - 1].depth = 12;
            waypointSpriteList[waypointSpriteList.Count - 1].gameObject.layer = 12;
        }
    }

    public override void Update(float _dt) {
        base.Update(_dt);

        // The player is fetched once and cached; from here on Update dereferences it without a
        // further null check.
        if (localPlayer == null) {
            localPlayer = xui.playerUI.entityPlayer;
        }

        // Hides the whole compass while the player is dead.
        ViewComponent.IsVisible = !localPlayer.IsDead();

        if (compassTextureView != null) {
            if (localPlayer.playerCamera != null) {
                float x = localPlayer.playerCamera.transform.eulerAngles.y;

                // For example, a yaw of 180° gives 0.5, so the UV rect starts at 0.375 + 0.5 =
                // 0.875.
                x *= DEGREETOUV;

                compassTextureView.UVRect = new Rect(uvX + x, uvY, uvW, uvH);

                // When the view colour's alpha is above 0.5, the underlying texture colour is set
                // to white at half alpha.
                if (compassTextureView.Color.a > 0.5f) {
                    compassTextureView.UITexture.color = new Color(1, 1, 1, 0.5f);
                }

                if (localPlayer != null) {
                    // idx is passed by ref through every call, so each category is placed after
                    // the previous one. Categories earlier in this order get slots first once the
                    // 50-slot pool runs out.
                    int idx = 0;

                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.SleepingBag));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.Entity));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.MapMarker));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.MapQuickMarker));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.Backpack));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.Quest));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.TreasureChest));
                    AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.VendingMachine));

                    // Supply drops are added only when the AirDropMarker game stat is on.
                    if (GameStats.GetBool(EnumGameStats.AirDropMarker)) {
                        AddToRadar(localPlayer, ref idx, GameManager.Instance.World.GetObjectOnMapList(EnumMapObjectType.SupplyDrop));
                    }

                    // Clears every slot past the last one filled this frame, so icons from the
                    // previous frame do not linger.
                    for (int i = idx; i < waypointSpriteList.Count; ++i) {
                        waypointSpriteList[i].color = Color.clear;
                    }
                }
            }
        }

        // Limits binding refreshes to at most one every 0.25 seconds, and only while the game
        // manager and world exist and the game is running.
        if (Time.time > updateTimer) {
            updateTimer = Time.time + 0.25f;

            if (GameManager.Instance != null) {
                if (GameManager.Instance.World != null) {
                    if (XUi.IsGameRunning()) {
                        RefreshBindings(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Answers the five clock-related fields and passes any other field to the base class.
    /// </summary>
    public override bool GetBindingValue(ref string value, BindingItem binding) {
        string fieldName = binding.FieldName;
        if (fieldName != null) {
            if (XUiC_CompassWindowNameIndices == null) {
                XUiC_CompassWindowNameIndices = new System.Collections.Generic.Dictionary<string, int>(5) {
                    { "clock", 0 },
                    { "curdayval", 1 },
                    { "lbldaycal", 2 },
                    { "clock_twelvehour", 3 },
                    { "lblampm", 4 }
                };
            }
            if (XUiC_CompassWindowNameIndices.TryGetValue(fieldName, out int num)) {
                switch (num) {
                    case 0:
                        // Clock text: the localized day label and the day, two spaces, then the
                        // localized hour label and H:MM with the minutes padded to two digits. For
                        // day 3 at 7:05 this is "<day label> 3  <hour label> 7:05". The value is
                        // empty when the game is not running.
                        value = string.Empty;

                        if (XUi.IsGameRunning()) {
                            ulong worldTime = GameManager.Instance.World.worldTime;
                            int day = GameUtils.WorldTimeToDays(worldTime);
                            int hours = GameUtils.WorldTimeToHours(worldTime);
                            int minutes = GameUtils.WorldTimeToMinutes(worldTime);

                            value = string.Format("{0} {1}  {2} {3}:{4:d2}", new object[] { Localization.Get("lblDay", string.Empty), day, Localization.Get("lblHour", string.Empty), hours, minutes });
                        }

                        return true;
                    // Gives the day number alone, or empty when the game is not running.
                    case 1:
                        value = string.Empty;
                        if (XUi.IsGameRunning()) {
                            ulong worldTime3 = GameManager.Instance.World.worldTime;
                            int day3 = GameUtils.WorldTimeToDays(worldTime3);
                            value = day3.ToString();
                        }
                        return true;
                    case 2:
                        value = Localization.Get("lblDay", string.Empty);
                        return true;
                    // Hours and minutes are both padded to two digits, so 7:05 becomes "07:05".
                    // Hours are used exactly as WorldTimeToHours returns them.
                    case 3:
                        value = string.Empty;

                        if (XUi.IsGameRunning()) {
                            ulong worldTime2 = GameManager.Instance.World.worldTime;
                            int hours2 = GameUtils.WorldTimeToHours(worldTime2);
                            int minutes2 = GameUtils.WorldTimeToMinutes(worldTime2);

                            value = string.Format("{0:d2}:{1:d2}", hours2, minutes2);
                        }

                        return true;
                    case 4:
                        value = Localization.Get("lblHour", string.Empty);
                        return true;
                }
            }
        }
        return base.GetBindingValue(ref value, binding);
    }

    /// <summary>
    /// Waypoint variant. A slot is picked by the waypoint's list position i, while idx counts only
    /// the icons that are drawn. Direction comes from the entity's own facing, flattened onto the
    /// XZ plane.
    /// </summary>
    private void AddToRadar(EntityPlayer player, ref int idx, System.Collections.Generic.List<Waypoint> mapObjectList) {
        int maxRange = 256;

        // When attached to another entity, that entity's position and facing are used instead of
        // the player's.
        Entity entity = !player.AttachedToEntity ? player : player.AttachedToEntity;

        Vector2 playerPos = new Vector2(entity.GetPosition().x, entity.GetPosition().z);
        Vector2 playerDir = new Vector2(entity.transform.forward.x, entity.transform.forward.z); 
        playerDir.Normalize();
        Vector2 playerSide = new Vector2(entity.transform.right.x, entity.transform.right.z);
        playerSide.Normalize();

        float minAlpha = 0.25f;
        float maxAlpha = 1.0f;

        // mapSize is half the view width, which is the compass's horizontal centre; centerSize is
        // 10% wider, which spreads the icons.
        float mapSize = base.ViewComponent.Size.x * 0.5f;
        float centerSize = mapSize * 1.1f;

        for (int i = 0; i < mapObjectList.Count; ++i) {
            if (i >= mapObjectList.Count) {
                waypointSpriteList[i].color = Color.clear;
                break;
            }

            // Stops once the list runs past the size of the pool.
            if (i >= waypointSpriteList.Count) {
                break;
            }

            Vector2 newPosition = new Vector2(mapObjectList[i].pos.x, mapObjectList[i].pos.z);
            Vector2 dif = newPosition - playerPos;

            float distance = dif.magnitude;

            if (distance > maxRange) {
                waypointSpriteList[i].color = Color.clear;
            } else {
                Vector2 objectDir = dif.normalized;

                // A dot product below 0.75 puts the object more than about 41° either side of
                // forward, so it is hidden.
                if (Vector2.Dot(objectDir, playerDir) < 0.75f) {
                    waypointSpriteList[i].color = Color.clear;
                } else {
                    // Alpha fades with distance: 0 units gives 1.0, 128 units gives 0.625, and the
                    // 256-unit limit gives 0.25.
                    float distanceAlphaColor = Mathf.Lerp(minAlpha, maxAlpha, 1 - distance / maxRange);

                    waypointSpriteList[i].spriteName = mapObjectList[i].icon;

                    // Tracked waypoints are drawn in white and untracked ones in grey, both at the
                    // distance alpha.
                    if (mapObjectList[i].bTracked) {
                        waypointSpriteList[i].color = new Color(1, 1, 1, distanceAlphaColor);
                    } else {
                        waypointSpriteList[i].color = new Color(0.5f, 0.5f, 0.5f, distanceAlphaColor);
                    }

                    // Size follows the alpha: 0.625 gives 25 × 0.625 = 15.6, which truncates to 15
                    // px.
                    waypointSpriteList[i].SetDimensions((int)(25 * distanceAlphaColor), (int)(25 * distanceAlphaColor));
                    // x is the centre plus the sideways dot times centerSize. With a 200-wide
                    // view, an object dead ahead sits at x 100, and one at the edge of the cone,
                    // with a sideways dot of about ±0.66, sits at about 27 or 173.
                    waypointSpriteList[i].transform.localPosition = new Vector3(mapSize + Vector2.Dot(objectDir, playerSide) * centerSize, -16);

                    idx++;
                }
            }
        }
    }

    /// <summary>
    /// MapObject variant used by Update. It takes its direction from the camera rather than the
    /// body, skips objects that are not on the compass, writes into slot idx, and advances idx only
    /// when it draws an icon.
    /// </summary>
    private void AddToRadar(EntityPlayerLocal player, ref int idx, System.Collections.Generic.List<MapObject> mapObjectList) {
        float mapSize = base.ViewComponent.Size.x * 0.5f;
        float centerSize = mapSize * 1.1f;

        Transform playerCamera = player.playerCamera.transform;

        Entity entity = !player.AttachedToEntity ? player : player.AttachedToEntity;

        Vector2 playerPos = new Vector2(entity.GetPosition().x, entity.GetPosition().z);
        Vector2 playerDir = new Vector2(playerCamera.forward.x, playerCamera.forward.z);
        playerDir.Normalize();
        Vector2 playerSide = new Vector2(playerCamera.right.x, playerCamera.right.z);
        playerSide.Normalize();

        for (int i = 0; i < mapObjectList.Count; ++i) {
            MapObject mo = mapObjectList[i];

            // Once all 50 slots are used, the remaining objects in this category and in later
            // categories are left out.
            if (idx >= waypointSpriteList.Count) {
                break;
            }

            if (!mo.IsOnCompass()) {
                continue;
            }

            Vector2 newPosition = new Vector2(mo.GetPosition().x, mo.GetPosition().z);
            Vector2 dif = newPosition - playerPos;

            float distance = dif.magnitude;

            bool draw = true;

            // Inside the chest's search radius, the chest does not point a direction; instead it
            // pulses at the centre of the compass.
            if (mapObjectList[i].type == EnumMapObjectType.TreasureChest) {

                float distanceMax = ObjectiveTreasureChest.TreasureRadiusInitial;

                // The TreasureRadius skill effect modifies the initial radius, and the result is
                // clamped to between 0 and the initial radius, so it can shrink the radius but
                // never grow it.
                player.Skills.ModifyValue(Skill.Effects.TreasureRadius, ref distanceMax, null);
                distanceMax = Mathf.Clamp(distanceMax, 0, ObjectiveTreasureChest.TreasureRadiusInitial);

                if (distance < distanceMax) {
                    // PingPong moves between 0 and 0.25 over time, so the icon scales from 1.25 to
                    // 1.5 (31 to 37 px). Multiplying by 4 gives a lerp factor from 0 to 1, so the
                    // colour pulses from the icon colour to red.
                    float multiplier = Mathf.PingPong(Time.time, 0.25f);
                    float iconScale = 1.25f + multiplier;

                    waypointSpriteList[idx].spriteName = mo.GetMapIcon();
                    waypointSpriteList[idx].SetDimensions((int)(25 * iconScale), (int)(25 * iconScale));
                    // The chest icon is placed at the fixed centre (x = mapSize) and slightly
                    // lower (y -24) than the directional icons.
                    waypointSpriteList[idx].transform.localPosition = new Vector3(mapSize, -24);

                    Color color = mo.GetMapIconColor();

                    waypointSpriteList[idx].color = Color.Lerp(color, Color.red, multiplier * 4);

                    idx++;

                    draw = false;
                }
            }

            if (draw) {
                Vector2 objectDir = dif.normalized;

                // Outside the cone the slot is cleared but idx stays the same, so the next drawn
                // object reuses that slot.
                if (Vector2.Dot(objectDir, playerDir) < 0.75f) {
                    waypointSpriteList[idx].color = Color.clear;
                }
                else {
                    /* calculate icon scale */
                    float iconScale = mo.GetCompassIconScale(distance);

                    waypointSpriteList[idx].spriteName = mo.GetMapIcon();
                    waypointSpriteList[idx].SetDimensions((int)(25 * iconScale), (int)(25 * iconScale));
                    waypointSpriteList[idx].transform.localPosition = new Vector3(mapSize + Vector2.Dot(objectDir, playerSide) * centerSize, -16);

                    if (mo.IsTracked()) {
                        waypointSpriteList[idx].color = mo.GetMapIconColor();
                    }
                    else {
                        Color c = mo.GetMapIconColor();
                        // Untracked icons use 75% of the RGB. The colour is built with alpha 1 and
                        // then the whole colour, alpha included, is multiplied by iconScale, so
                        // for a scale of 0.5 the RGB is at 37.5% and the alpha at 0.5.
                        waypointSpriteList[idx].color = new Color(c.r * 0.75f, c.g * 0.75f, c.b * 0.75f) * iconScale;
                    }

                    idx++;
                }
            }
        }
    }

    public override void OnOpen() {
        base.OnOpen();
        // Closes playerInfoWindow only if the window manager knows it and it is open.
        if (xui.playerUI.windowManager.Contains("playerInfoWindow")) {
            if (xui.playerUI.windowManager.IsWindowOpen("playerInfoWindow")) {
                xui.playerUI.windowManager.Close("playerInfoWindow");
            }
        }
    }
}
