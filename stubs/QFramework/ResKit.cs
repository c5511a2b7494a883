// A small working replacement for QFramework's ResKit: ResLoader finds assets in Assets/ at the
// repository root. "resources://path" is Assets/Resources/path.*; an AssetBundle named X is the folder
// X under Assets/ ("datas" is Assets/Art/datas/); any other name is the file of that name (case
// ignored, any extension) under Assets/. Prefabs are built by PrefabLoader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using Object = UnityEngine.Object;

namespace QFramework
{
    public static class ResKit
    {
        static string root;

        public static void Init() { }

        /// <summary>The Assets/ folder above the working directory or above the program.</summary>
        internal static string Root => root ?? (root = new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory }
            .SelectMany(d => { var l = new List<string>(); for (var i = new DirectoryInfo(d); i != null; i = i.Parent) l.Add(Path.Combine(i.FullName, "Assets")); return l; })
            .FirstOrDefault(Directory.Exists) ?? throw new DirectoryNotFoundException("no Assets/ folder above " + Directory.GetCurrentDirectory()));
    }

    public class ResLoader
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static ResLoader Allocate() => new ResLoader();

        public void Recycle2Cache() { }

        public T LoadSync<T>(string assetName) where T : Object
        {
            string key = typeof(T).Name + ":" + assetName.ToLowerInvariant();
            if (loaded.TryGetValue(key, out var asset)) return (T)asset;
            string file = Locate(assetName, typeof(T) == typeof(AssetBundle));
            if (file == null)
            {
                Debug.LogError("ResLoader: no asset " + assetName);
                return null;
            }
            string name = Path.GetFileName(file).Split('.')[0];
            Object a;
            if (typeof(T) == typeof(AssetBundle)) a = new AssetBundle(file);
            else if (typeof(T) == typeof(GameObject)) a = PrefabLoader.Load(File.ReadAllText(file));
            else if (typeof(T) == typeof(SpriteAtlas)) a = new SpriteAtlas(name, File.ReadAllLines(file));
            else if (typeof(T) == typeof(TextAsset)) a = new TextAsset(File.ReadAllText(file));
            else a = (Object)Activator.CreateInstance(typeof(T), name);
            return (T)(loaded[key] = a);
        }

        static string Locate(string assetName, bool folder)
        {
            const string res = "resources://";
            if (assetName.StartsWith(res))
            {
                var path = Path.Combine(ResKit.Root, "Resources", assetName.Substring(res.Length));
                var dir = Path.GetDirectoryName(path);
                return Directory.Exists(dir) ? Directory.EnumerateFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            }
            var want = assetName.ToLowerInvariant();
            if (folder)
                return Directory.EnumerateDirectories(ResKit.Root, "*", SearchOption.AllDirectories)
                    .FirstOrDefault(d => Path.GetFileName(d).ToLowerInvariant() == want);
            return Directory.EnumerateFiles(ResKit.Root, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => Path.GetFileName(f).ToLowerInvariant().Split('.')[0] == want);
        }
    }
}
