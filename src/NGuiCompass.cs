/*
 * Keeps one compass marker for each map object that IsOnCompass() accepts, placed on a ring around
 * the player in the object's horizontal direction. Each Update gathers sleeping bags, entities,
 * map markers and backpacks. A marker is created the first time its combined key is seen and is
 * repositioned and recoloured on every later pass. Any tracked key not seen in a pass is marked
 * and then removed through RemoveAllMarked, whose delegates drop the entry and destroy the marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class NGuiCompass : MonoBehaviour
{
    public Transform CompassMarkerPrefab;
    public Transform CompassSubgroup;
    public float CompassSize;
    public Color FriendDotColor;

    private GameManager myGameManager;
    private LocalPlayerUI playerUI;

    /// <summary>
    /// Shares its keys with keyToSprite. Both gain an entry together in addIconsList and are marked
    /// and removed together in Update.
    /// </summary>
    protected DictionarySave<long, MapObject> keyToMapObject = new DictionarySave<long, MapObject>();
    protected DictionarySave<long, GameObject> keyToSprite = new DictionarySave<long, GameObject>();

    // this member will store every map object that has been touched on this update, so we can find the ones that were removed.
    protected HashSet<long> objectsOnMapAlive = new HashSet<long>();

    public void Start()
    {
        playerUI = GetComponentInParent<LocalPlayerUI>();
        myGameManager = (GameManager)FindObjectOfType(typeof(GameManager));
    }

    public void Update()
    {
        // Until a world and a local player exist, nothing is created, moved or removed, so
        // existing markers stay where they are.
        if (myGameManager.World == null || playerUI.entityPlayer == null)
        {
            return;
        }

        if (CompassMarkerPrefab == null || CompassSubgroup == null)
        {
            return;
        }

        EntityPlayer player = playerUI.entityPlayer;
        // Cleared first, so only keys seen in this pass count as alive in the sweep below.
        objectsOnMapAlive.Clear();
        addIconsList(player, myGameManager.World.GetObjectOnMapList(EnumMapObjectType.SleepingBag));
        addIconsList(player, myGameManager.World.GetObjectOnMapList(EnumMapObjectType.Entity));
        addIconsList(player, myGameManager.World.GetObjectOnMapList(EnumMapObjectType.MapMarker));
        addIconsList(player, myGameManager.World.GetObjectOnMapList(EnumMapObjectType.Backpack));

        foreach (long key in keyToMapObject.Keys)
        {
            // if an object wasn't hit at all on this update, it must've been removed from the world
            // so we remove it from the compass too
            if (!objectsOnMapAlive.Contains(key))
            {
                keyToMapObject.MarkToRemove(key);
                keyToSprite.MarkToRemove(key);
            }
        }

        // clear all the marked dictionary entries
        keyToMapObject.RemoveAllMarked(keyToMapObjectDelegate);
        keyToSprite.RemoveAllMarked(keyToSpriteDelegate);
    }

    private void addIconsList(EntityPlayer player, List<MapObject> icons)
    {
        Vector3 playerPosition = player.position;

        for (int index = 0; index < icons.Count; index++)
        {
            MapObject mapObject = icons[index];
            if (!mapObject.IsOnCompass())
            {
                continue;
            }

            // Puts the object type in the upper 32 bits and the object key in the lower bits, so
            // equal keys of different types don't collide. For example, type 2 and key 5 give
            // 0x200000005.
            long key = ((long)(int)mapObject.type << 32) | mapObject.key;
            GameObject spriteContainer = null;
            GameObject sprite = null;

            // if we're not tracking a certain mapobject already, we create its marker in the map and store its reference
            if (!keyToSprite.ContainsKey(key))
            {
                // The marker is parented under CompassSubgroup. Its icon is set only here, while
                // the colour is refreshed on every pass.
                spriteContainer = NGUITools.AddChild(CompassSubgroup.gameObject, CompassMarkerPrefab.gameObject);
                sprite = spriteContainer.transform.FindChild("Sprite").gameObject;
                sprite.GetComponent<UISprite>().spriteName = mapObject.GetCompassIcon();
                
                keyToMapObject[key] = mapObject;
                keyToSprite[key] = spriteContainer;                
            }
            // otherwise, we simply retrieve the stored marker
            else
            {
                spriteContainer = keyToSprite[key];
                sprite = spriteContainer.transform.FindChild("Sprite").gameObject;
            }

            UISprite uiSprite = sprite.GetComponent<UISprite>();
            uiSprite.color = mapObject.GetMapIconColor();

            // Height is ignored. The offset is normalised and scaled, so every marker sits at
            // radius CompassSize whatever the distance: an offset of (3, y, 4) becomes (0.6, 0.8)
            // times CompassSize. A zero offset normalises to zero, which puts the marker at the
            // centre.
            Vector3 objectPosition = mapObject.GetPosition() - playerPosition;
            Vector2 pos = new Vector2(objectPosition.x, objectPosition.z);
            pos.Normalize();
            pos *= CompassSize;
            spriteContainer.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            // Rotation is the marker's angle on the ring plus 90 degrees. A marker straight up at
            // (0, r) gets 180.
            spriteContainer.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Rad2Deg * Mathf.Atan2(pos.y, pos.x) + 90);

            // Recording the key here keeps this entry out of the removal sweep in Update.
            objectsOnMapAlive.Add(key);
        }
    }

    private void keyToMapObjectDelegate(long key)
    {
        keyToMapObject.Remove(key);
    }

    private void keyToSpriteDelegate(long key)
    {
        // The marker is destroyed before Remove, while its reference is still in the dictionary.
        Object.Destroy(keyToSprite[key]);
        keyToSprite.Remove(key);
    }
}
