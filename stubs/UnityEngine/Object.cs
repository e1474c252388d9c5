// Stand-in for the Unity engine (UnityEngine): the object model that the game's scripts use.
// Objects, game objects, components and the transform hierarchy, with the engine's rules: a
// destroyed object equals null, Instantiate copies a hierarchy and points the references inside
// the copy at the copies, and messages follow activation. It is not the engine's code.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public static implicit operator bool(Object o) { return o != null; }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }

        /// <summary>
        /// The rotation argument is ignored and only the position reaches the clone, unlike Unity,
        /// where the copy also takes the given rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }

        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }

        public static void DestroyObject(Object obj) { Engine.QueueDestroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool template;
        internal bool kept;
        readonly Transform t;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            t = new Transform();
            Attach(t);
            if (addToScene) Engine.roots.Add(this);
        }

        public Transform transform { get { return t; } }
        public GameObject gameObject { get { return this; } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (t.parent == null || t.parent.gameObject.activeInHierarchy); } }
        internal bool InScene { get { return !destroyed && !t.root.gameObject.template; } }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!InScene || Engine.building) return;
            if (!was && activeInHierarchy) Engine.Activated(this);
            else if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (InScene && !Engine.building && activeInHierarchy) Engine.Activated(this);
            return c;
        }

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && Engine.Send(b, methodName)) received = true;
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awakened, started, startQueued;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Collider collider { get { return go.collider; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (this is MonoBehaviour b && awakened && go.InScene && go.activeInHierarchy)
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && go.activeInHierarchy; } }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            // Transforms keep no rotation in this stub, so the world position is only the parent's
            // position plus its lossy scale times the local position, unlike Unity, where the
            // parent's rotation also turns the local offset.
            get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
            set { localPosition = parentTransform == null ? value : Unscale(value - parentTransform.position, parentTransform.lossyScale, localPosition); }
        }

        /// <summary>
        /// Setting the parent keeps the world position and scale, as the engine does.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Vector3 worldScale = lossyScale;
                SetParent(value);
                position = worldPosition;
                localScale = parentTransform == null ? worldScale : Unscale(worldScale, parentTransform.lossyScale, localScale);
            }
        }

        internal void SetParent(Transform value)
        {
            GameObject owner = gameObject;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(owner);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            else if (!owner.template && !owner.destroyed) Engine.roots.Add(owner);
        }

        static Vector3 Unscale(Vector3 v, Vector3 scale, Vector3 keep)
        {
            return new Vector3(scale.x == 0 ? keep.x : v.x / scale.x, scale.y == 0 ? keep.y : v.y / scale.y, scale.z == 0 ? keep.z : v.z / scale.z);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return Engine.StartRoutine(this, Engine.Call(this, methodName) as System.Collections.IEnumerator, methodName); }

        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopRoutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }

        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
