using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The item-icon atlas that mods add sprites to: sprites are collected by name, then Compress
/// places them in rows on the atlas.
/// </summary>
public class DynamicUIAtlas : MonoBehaviour
{
    /// <summary>Where each added sprite sits on the atlas, once compressed.</summary>
    public readonly Dictionary<string, Rect> Sprites = new Dictionary<string, Rect>();

    public void ResetAtlas()
    {
        this.Sprites.Clear();
    }

    public void LoadAdditionalSprites(Dictionary<string, Texture2D> _textures)
    {
        foreach (KeyValuePair<string, Texture2D> texture in _textures)
        {
            this.Sprites[texture.Key] = new Rect(0f, 0f, texture.Value.width, texture.Value.height);
        }
    }

    /// <summary>Places the sprites left to right in rows of at most 2048 pixels.</summary>
    public void Compress()
    {
        float x = 0f, y = 0f, rowHeight = 0f;
        foreach (string name in new List<string>(this.Sprites.Keys))
        {
            Rect sprite = this.Sprites[name];
            if (x + sprite.width > 2048f)
            {
                x = 0f;
                y += rowHeight;
                rowHeight = 0f;
            }
            this.Sprites[name] = new Rect(x, y, sprite.width, sprite.height);
            x += sprite.width;
            rowHeight = Mathf.Max(rowHeight, sprite.height);
        }
    }
}
