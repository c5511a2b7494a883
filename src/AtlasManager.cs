/*
 * Loads SpriteAtlas assets by name through a single QFramework ResLoader and caches them in a
 * dictionary, so each atlas name is loaded only once and later sprite lookups reuse it; Dispose
 * recycles the loader and drops the cache.
 */
using UnityEngine;
using UnityEngine.U2D;
using QFramework;
using System.Collections.Generic;

public class AtlasManager : Singleton<AtlasManager>
{
    private Dictionary<string, SpriteAtlas> cache = new Dictionary<string, SpriteAtlas>();
    private ResLoader resLoader = ResLoader.Allocate ();

    private AtlasManager() {
    }

    public void LoadSpriteAtlas (string atlasName)
	{
        if (cache.ContainsKey(atlasName))
        {
            return;
        }
		// Whatever the synchronous load returns is stored under the name, so a later call for the
		// same name does not load it again.
		var spriteAtlas = resLoader.LoadSync<SpriteAtlas>(atlasName);
        cache.Add(atlasName, spriteAtlas);
    }

    public SpriteAtlas GetSpriteAtlas(string atlasName)
    {
        if (cache.ContainsKey(atlasName))
        {
            return cache[atlasName];
        }
		var spriteAtlas = resLoader.LoadSync<SpriteAtlas>(atlasName);
        cache.Add(atlasName, spriteAtlas);
        return cache[atlasName];
    }

    public Sprite GetSprite(string atlasName, string spriteName)
    {
        var spriteAtlas = GetSpriteAtlas(atlasName);
        return spriteAtlas.GetSprite(spriteName);
    }

    public Sprite GetIcon(string spriteName)
    {
        return GetSprite("iconatlas", spriteName);
    }

    /// <summary>
    /// After this runs, the loader and cache are null, so any later call on this object throws; the
    /// shared instance reference is cleared as well.
    /// </summary>
    public override void Dispose()
    {
        mInstance = null;

        resLoader.Recycle2Cache();
        resLoader = null;
        cache.Clear();
        cache = null;
    }
}
