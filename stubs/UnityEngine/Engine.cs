// Stand-in for the Unity engine's player (UnityEngine): the loop that runs the game's scripts.
// It loads the scenes that the host registers, sends the engine's messages by name (Awake,
// OnEnable, Start, Update, OnDisable, OnTriggerEnter/Exit, OnLevelWasLoaded, OnApplicationPause,
// OnApplicationQuit), runs coroutines and invokes on game time, and carries out Instantiate,
// Destroy and DontDestroyOnLoad. Engine's public members are the host's: the example and the
// tests register scenes and prefabs, step frames, tap, press keys and change the network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame adds this fixed step to game time, whereas Unity's frame time varies from
        /// frame to frame with the device.
        /// </summary>
        public static float DeltaTime = 1f / 60f;
        public static TextWriter Log = Console.Error;
        public static string PrefsPath = Environment.GetEnvironmentVariable("SLOT_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "slot-game", "prefs.txt");
        public static bool Online = true;
        public static bool StallDownloads;
        public static bool QuitRequested;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> sceneBuilders = new List<Action>();
        internal static bool building;
        internal static double time;
        internal static int frame;
        internal static int loadedLevel;
        internal static int pendingLevel = -1;

        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>A service's answers, given on the next frame as a server's would come.</summary>
        internal static readonly List<Action> answers = new List<Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
            public readonly Coroutine handle = new Coroutine();
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float rate;
            public int frame;
        }

        // ---- The host's side ----

        public static string SceneName { get { return sceneNames[loadedLevel]; } }

        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        /// <summary>Builds a template outside the scene: it gets no messages until instantiated.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            var before = new HashSet<GameObject>(roots);
            bool was = building;
            building = true;
            GameObject made = build();
            building = was;
            foreach (GameObject root in roots.ToArray())
                if (!before.Contains(root)) { root.template = true; roots.Remove(root); }
            return made;
        }

        /// <summary>Serves a bundle at a url, downloaded in the given seconds: its first asset is the main one.</summary>
        public static void RegisterBundle(string url, float seconds, params Object[] assets) { WWW.served[url] = (seconds, assets); }

        public static void Launch()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(PrefsPath)));
            PlayerPrefs.Load();
            LoadScene(0, false);
        }

        public static void Frame()
        {
            frame++;
            time += DeltaTime;
            WWW.AdvanceAll();
            foreach (Action answer in answers.ToArray()) { answers.Remove(answer); answer(); }
            RunStarts();
            Triggers();
            // Only Update is sent in the frame's script pass; this stub has no FixedUpdate or
            // LateUpdate pass, both of which Unity runs each frame.
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            RunInvokes();
            RunRoutines();
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                LoadScene(level, true);
            }
            Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
        }

        public static void Wait(float seconds)
        {
            for (double end = time + seconds - DeltaTime / 2; time < end && !QuitRequested;) Frame();
        }

        /// <summary>A touch released at a screen point, seen by the next frame.</summary>
        public static void Tap(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.mouseUp = true;
            Frame();
        }

        public static void PressKey(KeyCode key)
        {
            Input.keyDown = key;
            Frame();
        }

        public static void Pause(bool paused) { SendAll("OnApplicationPause", paused); }

        /// <summary>Ends the game as the player does: OnApplicationQuit, then the prefs are saved.</summary>
        public static void Quit()
        {
            SendAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Clears everything, so that a test starts as a fresh install would.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects().ToList()) Mark(go);
            roots.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            pendingStarts.Clear();
            routines.Clear();
            invocations.Clear();
            destroyQueue.Clear();
            answers.Clear();
            touching.Clear();
            time = 0;
            frame = 0;
            loadedLevel = 0;
            pendingLevel = -1;
            building = false;
            Online = true;
            StallDownloads = false;
            QuitRequested = false;
            Input.mouseUp = false;
            Input.keyDown = KeyCode.None;
            PlayerPrefs.Clear();
            WWW.served.Clear();
            WWW.running.Clear();
            Random.seed = 0;
            GoogleIAB.Clear();
            Heyzap.HZInterstitialAd.SetDisplayListener(null);
        }

        /// <summary>Every object of the loaded scene and of those kept from earlier scenes.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            var stack = new Stack<GameObject>(Enumerable.Reverse(roots.ToArray()));
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                yield return go;
                for (int i = go.transform.childCount - 1; i >= 0; i--) stack.Push(go.transform.GetChild(i).gameObject);
            }
        }

        // ---- The engine's side ----

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, message, args);
        }

        static void LoadScene(int index, bool notify)
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.kept) DestroyNow(root);
            loadedLevel = index;
            var before = new HashSet<GameObject>(roots);
            building = true;
            sceneBuilders[index]();
            building = false;
            foreach (GameObject root in roots.ToArray())
                if (!before.Contains(root) && root.activeInHierarchy) Activated(root);
            if (notify) SendAll("OnLevelWasLoaded", index);
        }

        static void Walk(GameObject go, Action<MonoBehaviour> act)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) act(b);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Walk(child.gameObject, act);
        }

        /// <summary>The object has just become active: Awake on first activation, then OnEnable.</summary>
        internal static void Activated(GameObject go)
        {
            Walk(go, b =>
            {
                if (!b.go.activeInHierarchy) return;
                if (!b.awakened)
                {
                    b.awakened = true;
                    Send(b, "Awake");
                }
                if (b.enabled && b.go.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
                if (!b.startQueued)
                {
                    b.startQueued = true;
                    pendingStarts.Add(b);
                }
            });
        }

        /// <summary>The object has just become inactive: OnDisable, and its coroutines stop; its invokes go on.</summary>
        internal static void Deactivated(GameObject go)
        {
            Disable(go);
            foreach (Routine r in routines.ToArray())
                if (!r.owner.go.activeInHierarchy) Finish(r);
        }

        static void Disable(GameObject go) { Walk(go, b => { if (b.awakened && b.enabled) Send(b, "OnDisable"); }); }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in pendingStarts.ToArray())
                {
                    if (b.destroyed) pendingStarts.Remove(b);
                    if (b.destroyed || !b.isActiveAndEnabled || !b.go.InScene) continue;
                    pendingStarts.Remove(b);
                    b.started = true;
                    any = true;
                    Send(b, "Start");
                }
            }
        }

        internal static IEnumerable<BoxCollider> ActiveColliders()
        {
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy && go.GetComponent<BoxCollider>() is BoxCollider box && box.enabled) yield return box;
        }

        /// <summary>
        /// The box sits on its transform's position and ignores the transform's rotation, so it
        /// stays axis-aligned, while Unity's box collider turns with its transform.
        /// </summary>
        internal static void Bounds(BoxCollider box, out Vector3 centre, out Vector3 half)
        {
            centre = box.transform.position;
            Vector3 size = Vector3.Scale(box.size, box.transform.lossyScale);
            half = new Vector3(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2);
        }

        /// <summary>Trigger enter and exit, from the boxes that overlap this frame and did not last frame.</summary>
        static void Triggers()
        {
            List<BoxCollider> boxes = ActiveColliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    // A pair counts as soon as one of the two boxes is a trigger, with no
                    // Rigidbody needed, unlike Unity, which sends trigger messages only when at
                    // least one of the two has a Rigidbody; only BoxColliders take part at all.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Bounds(a, out Vector3 ca, out Vector3 ha);
                    Bounds(b, out Vector3 cb, out Vector3 hb);
                    if (Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y && Math.Abs(ca.z - cb.z) <= ha.z + hb.z)
                        now.Add(RuntimeHelpers.GetHashCode(a) < RuntimeHelpers.GetHashCode(b) ? (a, b) : (b, a));
                }
            foreach ((Collider a, Collider b) in now.Except(touching).ToList()) Contact("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in touching.Except(now).ToList())
                if (!a.destroyed && !b.destroyed) Contact("OnTriggerExit", a, b);
            touching = now;
        }

        static void Contact(string message, Collider a, Collider b)
        {
            foreach (Component c in a.go.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) Send(m, message, b);
            foreach (Component c in b.go.components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) Send(m, message, a);
        }

        // ---- Messages ----

        static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name).ToArray();
                found = named.FirstOrDefault(m => m.GetParameters().Length == argc) ?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            methods[(type, name, argc)] = found;
            return found;
        }

        /// <summary>Calls a method by name, public or private, with or without its argument; false when there is none.</summary>
        internal static bool Send(MonoBehaviour b, string name, params object[] args) { return TryCall(b, name, args, out _); }

        internal static object Call(MonoBehaviour b, string name)
        {
            TryCall(b, name, new object[0], out object result);
            return result;
        }

        static bool TryCall(MonoBehaviour b, string name, object[] args, out object result)
        {
            result = null;
            MethodInfo m = Method(b.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>As in the engine, an exception in a script is logged and the frame goes on.</summary>
        static void LogException(Exception e)
        {
            IEnumerable<string> frames = (e.StackTrace ?? "").Split(Environment.NewLine).Where(f => !f.Contains("System.Reflection") && !f.Contains("InvokeStub_"));
            Log.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + string.Join(Environment.NewLine, frames));
        }

        // ---- Coroutines and invokes ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null || owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started on " + owner.name + "!");
                return null;
            }
            var r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || r.handle.done)
            {
                Finish(r);
                return;
            }
            r.wait = r.body.Current;
            r.frame = frame;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
        }

        static void Finish(Routine r)
        {
            r.handle.done = true;
            routines.Remove(r);
        }

        static bool Ready(Routine r)
        {
            if (frame <= r.frame) return false;
            if (r.wait is WaitForSeconds) return time >= r.until - 1e-6;
            if (r.wait is WWW www) return www.isDone;
            if (r.wait is Coroutine c) return c.done;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.handle.done) continue;
                if (r.owner.destroyed || !r.owner.go.activeInHierarchy) Finish(r);
                else if (Ready(r)) Step(r);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines.ToArray())
                if (r.owner == owner && (name == null || r.name == name)) Finish(r);
        }

        internal static void Schedule(MonoBehaviour owner, string name, float delay, float rate)
        {
            invocations.Add(new Invocation { owner = owner, name = name, due = time + delay, rate = rate, frame = frame });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string name)
        {
            invocations.RemoveAll(i => i.owner == owner && i.name == name);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (!invocations.Contains(i)) continue;
                if (i.owner.destroyed)
                {
                    invocations.Remove(i);
                    continue;
                }
                if (frame <= i.frame || time < i.due - 1e-6) continue;
                if (i.rate < 0) invocations.Remove(i);
                else i.due += Math.Max(i.rate, DeltaTime);
                i.frame = frame;
                Send(i.owner, i.name);
            }
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Vector3? position)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            copy.name = source.name + "(Clone)";
            roots.Add(copy);
            if (position.HasValue) copy.transform.position = position.Value;
            if (!building && copy.activeInHierarchy) Activated(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }

        /// <summary>
        /// Copies what the inspector would serialize: the public fields of the scripts, and the state
        /// of the engine's own components; references into the copied hierarchy point at the copies.
        /// </summary>
        static void CopyFields(Component source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || t.Assembly == typeof(Engine).Assembly)
                        f.SetValue(target, MapValue(f.GetValue(source), map));
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array made = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) made.SetValue(MapValue(array.GetValue(i), map), i);
                return made;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var made = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) made.Add(MapValue(item, map));
                return made;
            }
            // Any other reference, such as a plain class instance or a dictionary held in a public
            // field, is returned as it is, so the clone shares that object with its original,
            // whereas Unity's Instantiate gives a serializable class field its own copy.
            return value;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null) destroyQueue.Add(obj);
        }

        /// <summary>
        /// Unity sends OnDisable and then OnDestroy to a destroyed object's scripts, but here no
        /// OnDestroy is sent: an active GameObject's awakened, enabled scripts get only OnDisable,
        /// and a component destroyed on its own gets no message at all.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.InScene && go.activeInHierarchy) Disable(go);
                Mark(go);
                go.transform.SetParent(null);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Mark(child.gameObject);
        }
    }
}
