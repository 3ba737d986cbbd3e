// Stand-in for the Unity engine's object model and player loop: a plain host, not the engine, that
// holds one scene of GameObjects and runs the game's scripts frame by frame. Engine is host-side.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>A GameObject leaves the scene at once, with its children.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                Engine.Remove(gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeInHierarchy)
                .Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>Active objects only, in the order they were made.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>Calls the method on every script of this object; physics reports contacts this way.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the method after the given seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }

        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.target == this && i.method == methodName);

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>Host side: runs the scene as Unity's player loop would.</summary>
    public static class Engine
    {
        public const float frameTime = 0.02f;
        /// <summary>Builds the scene with this build index when Application.LoadLevel asks for it.</summary>
        public static Action<int> sceneBuilder;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;
        internal static int levelToLoad = -1;

        /// <summary>
        /// One frame: Awake then Start for scripts on active objects not yet started, Update and
        /// FixedUpdate for enabled ones, due Invokes, then a level load that was asked for.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            List<MonoBehaviour> fresh = Behaviours().Where(b => !b.started).ToList();
            fresh.ForEach(b => b.started = true);
            fresh.ForEach(b => b.Call("Awake"));
            fresh.ForEach(b => b.Call("Start"));
            List<MonoBehaviour> behaviours = Behaviours();
            behaviours.ForEach(b => { if (Live(b)) b.Call("Update"); });
            behaviours.ForEach(b => { if (Live(b)) b.Call("FixedUpdate"); });
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                if (objects.Contains(invoke.target.gameObject)) invoke.target.Call(invoke.method);
            }
            if (levelToLoad >= 0)
            {
                Clear();
                Application.loadedLevel = levelToLoad;
                levelToLoad = -1;
                sceneBuilder?.Invoke(Application.loadedLevel);
            }
            Input.touches = new Touch[0];
            Input.keysDown.Clear();
        }

        /// <summary>Empties the scene and drops pending Invokes.</summary>
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.transform.children.ToList().ForEach(child => Remove(child.gameObject));
            gameObject.transform.parent = null;
            gameObject.SetActive(false);
            objects.Remove(gameObject);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour behaviour) => behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
    }
}
