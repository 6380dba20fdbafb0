/*
 * Loads every sprite under one Resources path once, in the constructor, and serves them by name,
 * so later lookups never touch Resources again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 1枚のアトラス（Resources内のパス）に含まれるスプライトを名前で取り出す
/// </summary>
public class AtlasSprite
{
    private Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public AtlasSprite(string path)
    {
        foreach (Sprite sprite in Resources.LoadAll<Sprite>(path))
        {
            // When two sprites share a name, the later one replaces the earlier.
            sprites[sprite.name] = sprite;
        }
    }

    /// <summary>
    /// アトラスにない名前ならnull
    /// </summary>
    public Sprite GetSprite(string name)
    {
        Sprite sprite;
        sprites.TryGetValue(name, out sprite);
        return sprite;
    }
}
