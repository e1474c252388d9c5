// Stand-in for the Unity engine (UnityEngine): asset bundle downloads (Caching, WWW, AssetBundle).
// The theme bundles' server can't be had, so the bundles are the ones that the host registers for
// a url. A download's progress rises over DownloadSeconds of game time while the device is online
// and stands still while it is offline or stalled; a finished download is kept in a cache file
// beside the prefs, so a later launch loads that url and version without the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready { get { return true; } }
    }

    public class AssetBundle : Object
    {
        readonly Object[] assets;

        internal AssetBundle(Object[] assets)
        {
            this.assets = assets;
            name = assets.Length > 0 ? assets[0].name : "";
        }

        public Object mainAsset { get { return assets.Length > 0 ? assets[0] : null; } }

        public Object Load(string name) { return assets.FirstOrDefault(a => a.name == name); }

        /// <summary>Frees the bundle; objects already instantiated from it stay.</summary>
        public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
    }

    public class WWW : IDisposable
    {
        internal static readonly Dictionary<string, Object[]> served = new Dictionary<string, Object[]>();
        internal static readonly List<WWW> running = new List<WWW>();
        const float DownloadSeconds = 3f;

        readonly string url;
        readonly int version;
        AssetBundle bundle;

        WWW(string url, int version) { this.url = url; this.version = version; }

        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public AssetBundle assetBundle { get { return bundle; } }

        static string CachePath { get { return Engine.PrefsPath + ".cache"; } }

        string CacheEntry { get { return version + " " + url; } }

        bool IsCached { get { return File.Exists(CachePath) && File.ReadAllLines(CachePath).Contains(CacheEntry); } }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var www = new WWW(url, version);
            if (www.IsCached && served.ContainsKey(url)) www.Finish();
            else if (!Engine.Online) www.Fail("Cannot connect to destination host");
            else if (!served.ContainsKey(url)) www.Fail("404 Not Found");
            else running.Add(www);
            return www;
        }

        internal static void AdvanceAll()
        {
            if (!Engine.Online || Engine.StallDownloads) return;
            foreach (WWW www in running.ToArray())
            {
                www.progress = Math.Min(1f, www.progress + Engine.DeltaTime / DownloadSeconds);
                if (www.progress >= 1f)
                {
                    running.Remove(www);
                    if (!www.IsCached) File.AppendAllLines(CachePath, new[] { www.CacheEntry });
                    www.Finish();
                }
            }
        }

        void Finish()
        {
            progress = 1f;
            bundle = new AssetBundle(served[url]);
            isDone = true;
        }

        void Fail(string message)
        {
            error = message;
            isDone = true;
        }

        public void Dispose() { running.Remove(this); }
    }
}
