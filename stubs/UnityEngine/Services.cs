// Stand-in for the Unity engine (UnityEngine): the static services that the game's scripts call
// (application, screen, input, time, random numbers, the player log, saved preferences, physics
// queries). Each does its work for real on this machine; the engine's loop is Engine's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        public static void LoadLevel(int index) { Engine.pendingLevel = index; }

        public static void LoadLevel(string name) { Engine.pendingLevel = Engine.sceneNames.IndexOf(name); }

        public static NetworkReachability internetReachability
        {
            get { return Engine.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>The game's target.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480 in this stub, unlike Unity, which reports the
        /// size of the actual display or window.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Input
    {
        internal static bool mouseUp;
        internal static KeyCode keyDown;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can report a release here, so any other button always gives false, unlike
        /// Unity, which tracks the right and middle buttons as well.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && keyDown == key; }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.DeltaTime; } }
    }

    public static class Random
    {
        static int seedValue;
        /// <summary>
        /// The generator starts from a fixed seed, so every run gives the same sequence until seed
        /// is set, unlike Unity, which seeds its generator differently at each launch.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; generator = new System.Random(value); }
        }

        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    /// <summary>The player log: standard error unless the host points it elsewhere.</summary>
    public static class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }

        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Saved preferences, kept in memory and written to the prefs file by Save and on quitting;
    /// a launch reads the file back.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath)));
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + " " + Uri.EscapeDataString(pair.Key) + " " + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(Engine.PrefsPath, lines);
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(Engine.PrefsPath)) return;
            foreach (string line in File.ReadAllLines(Engine.PrefsPath))
            {
                string[] parts = line.Split(' ');
                if (parts.Length != 3) continue;
                string key = Uri.UnescapeDataString(parts[1]), text = Uri.UnescapeDataString(parts[2]);
                if (parts[0] == "int") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "float") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }

        internal static void Clear() { values.Clear(); }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the nearest enabled box collider of an active object under the ray; the camera's
        /// rays run along +z, so the boxes are tested on that axis.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Only the collider is filled in; the hit's point, distance and normal keep their
            // default values, unlike Unity, which sets them for the hit surface.
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Engine.ActiveColliders())
            {
                Engine.Bounds(box, out Vector3 centre, out Vector3 half);
                if (Math.Abs(ray.origin.x - centre.x) > half.x || Math.Abs(ray.origin.y - centre.y) > half.y) continue;
                float distance = centre.z - half.z - ray.origin.z;
                if (centre.z + half.z < ray.origin.z || distance >= nearest) continue;
                nearest = distance;
                hit.collider = box;
            }
            return hit.collider != null;
        }
    }
}
