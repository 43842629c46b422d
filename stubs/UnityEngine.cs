// Stand-in for the Unity engine (UnityEngine and UnityEngine.Events). It is not Unity: it holds only
// what the ad scripts, the example and the tests call, and does for them what the engine would do
// in a scene, without scenes, frames or an inspector.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        /// <summary>As in Unity, false for null and for an object that was destroyed.</summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            obj.destroyed = true;
            obj.Destroyed();
        }

        internal virtual void Destroyed() { }

        /// <summary>There are no scene loads here for an object to survive.</summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        public bool activeSelf { get; private set; } = true;

        /// <summary>The name labels the object in the editor's hierarchy, which is not here.</summary>
        public GameObject(string name) { }

        /// <summary>Awake then Start run now on an active object, otherwise when it is activated.</summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf)
            {
                component.Wake();
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            foreach (MonoBehaviour component in components.ToArray())
            {
                if (value)
                {
                    component.Wake();
                }
                else
                {
                    component.Send("OnDisable");
                }
            }
        }

        internal override void Destroyed()
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                Destroy(component);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        bool awake;

        public GameObject gameObject { get; internal set; }

        public static void print(object message) => Debug.Log(message);

        internal void Wake()
        {
            // A second activation would call OnEnable, which none of the scripts has.
            if (awake)
            {
                return;
            }
            awake = true;
            Send("Awake");
            if (this)
            {
                Send("Start");
            }
        }

        /// <summary>Calls the script's message method by name, as the engine does, when it has one.</summary>
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, null);
        }

        internal override void Destroyed()
        {
            gameObject.components.Remove(this);
            if (!awake)
            {
                return;
            }
            if (gameObject.activeSelf)
            {
                Send("OnDisable");
            }
            Send("OnDestroy");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Time
    {
        static readonly DateTime start = Process.GetCurrentProcess().StartTime;

        public static float realtimeSinceStartup => (float)(DateTime.Now - start).TotalSeconds;
    }

    public static class Random
    {
        public static float value => (float)System.Random.Shared.NextDouble();
    }

    // Inspector layout attributes: nothing reads them outside the editor.
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (Action listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}
