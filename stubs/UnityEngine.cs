// Stand-in for the Unity engine, not the engine itself: only the members that src/, the tests and
// the example call, so the game's scripts can run outside Unity. UnityHost plays the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
            // No scene is ever unloaded here, so every object already lives on.
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        public void StartCoroutine(IEnumerator routine)
        {
            UnityHost.Resume(routine);
        }

        // Calls a message method such as Awake, Update or handleResult, private or public, if it has one.
        internal void Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, args);
            }
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        public string name = "New Game Object";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject()
        {
            transform = new Transform(this);
            all.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            component.Send("Awake");
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Transform : IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parent;

        public GameObject gameObject { get; }

        internal Transform(GameObject owner)
        {
            gameObject = owner;
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void Save()
        {
            // Kept in memory: there is no disk to write out to.
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float realtimeSinceStartup
        {
            get { return UnityHost.clock; }
        }
    }

    public enum TouchPhase
    {
        Began, Moved
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return UnityHost.touch == null ? 0 : 1; }
        }

        public static Touch GetTouch(int index)
        {
            return UnityHost.touch.Value;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // As in Unity, max is never returned.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>
    /// The host's part of the player loop: frames on a clock of its own, and the touch screen.
    /// </summary>
    public static class UnityHost
    {
        internal static float clock;
        internal static Touch? touch;
        private static readonly List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator routine, float at)>();

        // Runs a coroutine to its next yield and keeps it until the time it waits for.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                waiting.Add((routine, clock + (wait == null ? 0 : wait.seconds)));
            }
        }

        /// <summary>Puts a touch on the screen for the frame now running; the next RunFrame ends it.</summary>
        public static void PutTouch(TouchPhase phase, float x, float y)
        {
            touch = new Touch { phase = phase, position = new Vector2 { x = x, y = y } };
        }

        /// <summary>Moves the clock on, calls Update on every component, then resumes each coroutine that is due.</summary>
        public static void RunFrame(float seconds)
        {
            clock += seconds;
            foreach (GameObject gameObject in GameObject.all.ToArray())
            {
                foreach (MonoBehaviour component in gameObject.components.ToArray())
                {
                    component.Send("Update");
                }
            }
            foreach ((IEnumerator routine, float at) entry in waiting.ToArray())
            {
                if (clock >= entry.at)
                {
                    waiting.Remove(entry);
                    Resume(entry.routine);
                }
            }
            touch = null;
        }
    }
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.SceneManagement
{
}
