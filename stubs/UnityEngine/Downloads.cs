// Stand-in for the Unity engine (UnityEngine): asset bundle downloads (Caching, WWW, AssetBundle).
// The theme bundles' server can't be had, so the bundles are the ones that the host registers for
// a url, with the seconds of game time that its download takes. A download's progress rises over
// those seconds. One running while the server stalls receives nothing more, as the server has
// dropped it; later ones are served when it sends again. A running download fails with an error
// when the device goes offline, as a dropped connection ends the request. A finished download is
// kept in a cache file beside the prefs, so a later launch loads that url and version without the
// network.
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
        internal static readonly Dictionary<string, (float seconds, Object[] assets)> served = new Dictionary<string, (float, Object[])>();
        internal static readonly List<WWW> running = new List<WWW>();

        readonly string url;
        readonly int version;
        AssetBundle bundle;
        bool dropped;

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
            foreach (WWW www in running.ToArray())
            {
                if (!Engine.Online)
                {
                    running.Remove(www);
                    www.Fail("Cannot connect to destination host");
                }
                else if (Engine.StallDownloads || www.dropped) www.dropped = true;
                else
                {
                    www.progress = Math.Min(1f, www.progress + Engine.DeltaTime / served[www.url].seconds);
                    if (www.progress < 1f) continue;
                    running.Remove(www);
                    if (!www.IsCached) File.AppendAllLines(CachePath, new[] { www.CacheEntry });
                    www.Finish();
                }
            }
        }

        void Finish()
        {
            progress = 1f;
            bundle = new AssetBundle(served[url].assets);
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
